/*
 * DevExpress MVVM service attached to a TreeListView that lets view models do several things:
 * toggle its search panel, expand or collapse all nodes, clear focus and batch data changes. On
 * attach it hooks DXSerializer's AllowProperty event on the view. Once the view has loaded, it
 * does the same on the view's parent control. This keeps the search text, search panel visibility,
 * filter string and recent-filter lists out of layout serialization. Both casts assume
 * AssociatedObject is a TreeListView whose Parent is a DataControlBase.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.Monitoring.Service.Interfaces;

using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;

using System.Windows;

namespace TallaRen.Vesta.Configurator.Services;

internal sealed class TreeViewService : ServiceBase, ITreeViewService
{
    private TreeListView TreeListView =>
        (TreeListView)AssociatedObject;

    private DataControlBase ParentTreeListControl =>
        (DataControlBase)TreeListView.Parent;

    public void SwitchSearchPanelState(bool moveFocusInSearchPanel)
    {
        // Toggles on the actual panel state, so the panel shows when it is hidden and hides when
        // it is shown.
        if (!TreeListView.ActualShowSearchPanel)
        {
            ShowSearchPanel(moveFocusInSearchPanel);
            return;
        }

        HideSearchPanel();
    }

    public void ShowSearchPanel(bool moveFocusInSearchPanel = false) =>
        TreeListView.ShowSearchPanel(moveFocusInSearchPanel);

    public void HideSearchPanel() =>
        TreeListView.HideSearchPanel();

    public void ExpandAllNodes()
    {
        TreeListView.ExpandAllNodes();
        // Focus is cleared after expanding, so no node stays focused.
        TreeListView.FocusedNode = null;
    }

    public void CollapseAllNodes() =>
        TreeListView.CollapseAllNodes();

    public void ClearFocus() =>
        TreeListView.FocusedNode = null;

    /// <summary>
    /// Wraps action in BeginDataUpdate and EndDataUpdate so the view refreshes once for the whole
    /// batch. EndDataUpdate runs only when action returns without throwing.
    /// </summary>
    public void UpdateData(Action action)
    {
        TreeListView.BeginDataUpdate();
        action();
        TreeListView.EndDataUpdate();
    }

    protected override void OnAttached()
    {
        TreeListView.Loaded += TreeListView_Loaded;
        TreeListView.AddHandler(DXSerializer.AllowPropertyEvent,
            new AllowPropertyEventHandler(OnAllowPropertyTreeView));
        base.OnAttached();
    }

    /// <summary>
    /// The parent control is reached through the view in Loaded rather than in OnAttached.
    /// </summary>
    private void TreeListView_Loaded(object sender, RoutedEventArgs e) =>
        ParentTreeListControl.AddHandler(DXSerializer.AllowPropertyEvent,
            new AllowPropertyEventHandler(OnAllowPropertyTreeListControl));

    /// <summary>
    /// Other properties, and events with no DependencyProperty, keep whatever e.Allow already held.
    /// </summary>
    private static void OnAllowPropertyTreeView(object sender, AllowPropertyEventArgs e) =>
        e.Allow = e.DependencyProperty?.Name switch
                  {
                      "SearchString" or "ActualShowSearchPanel" => false,
                      _ => e.Allow
                  };

    private static void OnAllowPropertyTreeListControl(object sender, AllowPropertyEventArgs e) =>
        e.Allow = e.DependencyProperty?.Name switch
                  {
                      "FilterString" or "MRUFilters" or "MRUFilterList" => false,
                      _ => e.Allow
                  };
}
