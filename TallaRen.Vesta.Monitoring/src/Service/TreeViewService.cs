/*
 * Passes view-model requests on to the TreeListView this behavior service is attached to. Each
 * member casts AssociatedObject again on every call, so the service works only after the view has
 * attached it, and only to a TreeListView.
 */
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;

namespace TallaRen.Vesta.Monitoring.Service
{
    /// <summary>
    /// Search panel, expansion, focus and batched updates of the TreeListView it is attached to.
    /// </summary>
    internal sealed class TreeViewService : ServiceBase, ITreeViewService
    {
        private TreeListView TreeListView => (TreeListView)AssociatedObject;

        public void ShowSearchPanel(bool moveFocusInSearchPanel = false) =>
            TreeListView.ShowSearchPanel(moveFocusInSearchPanel);

        public void HideSearchPanel() =>
            TreeListView.HideSearchPanel();

        public void SwitchSearchPanelState(bool moveFocusInSearchPanel = false)
        {
            // ActualShowSearchPanel is the panel's current visibility, so each call flips it: a
            // hidden panel is shown, with focus moved into it when asked, and a shown panel is
            // hidden.
            if (!TreeListView.ActualShowSearchPanel)
            {
                ShowSearchPanel(moveFocusInSearchPanel);
                return;
            }

            HideSearchPanel();
        }

        public void ExpandAllNodes()
        {
            TreeListView.ExpandAllNodes();
            // After expanding, the focused node is cleared, so no row stays focused.
            TreeListView.FocusedNode = null;
        }

        public void CollapseAllNodes() =>
            TreeListView.CollapseAllNodes();

        public void ClearFocus() =>
            TreeListView.FocusedNode = null;

        public void UpdateData(Action action)
        {
            // The changes made by action sit between BeginDataUpdate and EndDataUpdate, so the
            // tree refreshes once after all of them rather than once per change.
            TreeListView.BeginDataUpdate();
            action();
            TreeListView.EndDataUpdate();
        }
    }
}
