/*
 * Exposes the XAML element EditTreelList as EditControl for the nav-bar interface; Refresh does
 * nothing, so no data is reloaded from here.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

internal sealed partial class EntriesGridTreeUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreelList;

    public EntriesGridTreeUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
    }
}
