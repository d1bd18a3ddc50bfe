/*
 * Code-behind for a progress window that only loads its markup.
 */
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    internal sealed partial class ProgressWindow
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }
    }
}
