/*
 * Internal, sealed code-behind for a tree grid control that hands out its XAML EditTreeList as
 * EditControl and treats Refresh as a no-op.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;
internal sealed partial class DeviceGridTreeUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreeList;

    public DeviceGridTreeUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
    }
}
