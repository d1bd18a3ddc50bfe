/*
 * Code-behind for a themed window that does nothing beyond loading its markup.
 */
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    public partial class EditDeviceWindow : ThemedWindow
    {
        public EditDeviceWindow()
        {
            InitializeComponent();
        }
    }
}
