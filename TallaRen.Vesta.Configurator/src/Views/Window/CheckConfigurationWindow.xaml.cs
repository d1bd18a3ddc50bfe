/*
 * Code-behind for a themed window that loads its markup and makes its tree list refresh its data
 * each time a check editor's value changes.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    public partial class CheckConfigurationWindow : ThemedWindow
    {
        public CheckConfigurationWindow()
        {
            InitializeComponent();
        }

        private void CheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            TreeListControl.RefreshData();
        }
    }
}
