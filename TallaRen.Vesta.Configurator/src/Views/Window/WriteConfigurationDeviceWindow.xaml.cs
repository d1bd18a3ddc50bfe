/*
 * Code-behind for a sealed themed window whose constructor only loads its markup.
 */
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    public sealed partial class WriteConfigurationDeviceWindow : ThemedWindow
    {
        public WriteConfigurationDeviceWindow()
        {
            InitializeComponent();
        }
    }
}
