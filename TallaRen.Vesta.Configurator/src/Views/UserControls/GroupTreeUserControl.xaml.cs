/*
 * Exposes the XAML EditTreeList as EditControl; Refresh calls RefreshData on it so the tree
 * re-reads the items it is bound to after outside changes.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.DB.Entities;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

internal sealed partial class GroupTreeUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreeList;

    public GroupTreeUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
        EditTreeList.RefreshData();
    }
}
