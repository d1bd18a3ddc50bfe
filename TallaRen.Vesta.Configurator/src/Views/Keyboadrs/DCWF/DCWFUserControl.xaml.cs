/*
 * A user control whose code-behind only loads its markup-defined content.
 */
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCWF;

internal sealed partial class DCWFUserControl : UserControl
{
    public DCWFUserControl()
    {
        InitializeComponent();
    }
}
