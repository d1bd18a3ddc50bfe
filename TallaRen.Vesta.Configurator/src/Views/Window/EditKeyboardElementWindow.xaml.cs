/*
 * Code-behind for a themed window; the constructor only loads the markup and nothing else.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    public partial class EditKeyboardElementWindow : ThemedWindow
    {
        public EditKeyboardElementWindow()
        {
            InitializeComponent();
        }
    }
}
