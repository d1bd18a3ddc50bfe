/*
 * Code-behind for the main window that loads its markup and exposes its navigation bar and ribbon
 * control through public properties, so code outside the markup can work with them.
 */
using System.Windows;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Ribbon.Customization;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    internal sealed partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        public DevExpress.Xpf.NavBar.NavBarControl NavBarControl => NavBar;
        public RibbonControl RibControl => ControlR;
    }
}
