/*
 * A user control whose code-behind only builds its markup-defined content.
 */
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCF;

internal sealed partial class DCFUserControl : UserControl
{
    public DCFUserControl()
    {
        InitializeComponent();
    }
}
