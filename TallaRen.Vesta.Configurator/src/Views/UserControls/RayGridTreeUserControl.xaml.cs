/*
 * Exposes its XAML EditTreeList as EditControl, and Refresh calls RefreshData so the tree list
 * re-reads its bound items in place.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;
internal sealed partial class RayGridTreeUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreeList;

    public RayGridTreeUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
        EditTreeList.RefreshData();
    }
}
