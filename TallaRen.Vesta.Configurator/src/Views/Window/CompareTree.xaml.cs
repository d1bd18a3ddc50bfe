/*
 * Code-behind for a comparison view that loads its markup and exposes both of its tree list
 * controls as properties, so code outside the markup can reach them.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    internal sealed partial class CompareTree
    {
        public CompareTree()
        {
            InitializeComponent();
        }

        public TreeListControl TreeListControlFirst => TreeListControl1;
        public TreeListControl TreeListControlSecond => TreeListControl2;
    }
}
