/*
 * Code-behind for a sealed view; its constructor only loads the markup-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.D64
{
    /// <summary>
    /// Interaction logic for D64UserControl.xaml
    /// </summary>
    public sealed partial class D64UserControl : UserControl
    {
        public D64UserControl()
        {
            InitializeComponent();
        }
    }
}
