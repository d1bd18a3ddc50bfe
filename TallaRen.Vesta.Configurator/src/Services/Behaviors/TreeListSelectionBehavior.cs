/*
 * Mirrors a GridControl's row selection onto the check boxes of its TreeListView nodes, and the
 * check boxes back onto the selection. On Loaded it hooks SelectionChanged, NodeCheckStateChanged
 * and CanSelectRow, turns the current selection into check marks and focuses the first selected
 * node. After that, selection changes set check states, and check changes select or unselect rows.
 * CheckMaxSelectedRow is a virtual hook that a subclass can override to refuse more selections;
 * the base always allows them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TallaRen.Vesta.Configurator.Annotations;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    public class TreeListSelectionBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // Event wiring waits for Loaded, and Unloaded removes part of it, so the handlers
            // follow the control's loaded lifetime rather than the behavior's attachment.
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        protected virtual void AssociatedObject_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
            TreeListView treeListView = (TreeListView)AssociatedObject.View;
            treeListView.NodeCheckStateChanged += TreeListSelectionBehavior_NodeCheckStateChanged;
            treeListView.CanSelectRow += View_OnCanSelectRow;

            IEnumerable<int> rowHandles = AssociatedObject.GetSelectedRowHandles();
            // All nodes are unchecked first so that only the selected rows end up checked.
            treeListView.UncheckAllNodes();
            rowHandles.ForEach(rowHandle => { treeListView.GetNodeByRowHandle(rowHandle).IsChecked = true; });
            // With nothing selected, the focused node is left as it was.
            if (!rowHandles.Any())
            {
                return;
            }

            TreeListNode selectedNode = treeListView.GetNodeByRowHandle(rowHandles.First());
            treeListView.FocusedNode = selectedNode;
        }

        protected void View_OnCanSelectRow(object sender, CanSelectRowEventArgs e)
        {
            TreeListView treeListView = (TreeListView)AssociatedObject.View;
            TreeListNode row = treeListView.GetNodeByRowHandle(e.RowHandle);
            // A row is selectable only if its check box is enabled. It must also either fit under
            // the limit or already be selected. For example, once CheckMaxSelectedRow returns
            // false, a new row is refused but an already selected row still passes.
            e.CanSelectRow = row.IsCheckBoxEnabled && (CheckMaxSelectedRow() || treeListView.IsRowSelected(e.RowHandle));
        }

        protected virtual bool CheckMaxSelectedRow()
        {
            return true;
        }

        protected void AssociatedObject_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            TreeListView treeListView = (TreeListView)AssociatedObject.View;
            TreeListNode row = treeListView.GetNodeByRowHandle(e.ControllerRow);
            if (row == null)
            {
                return;
            }

            // Rows whose check box is disabled have the event marked handled, and their check
            // state is not touched.
            if (!row.IsCheckBoxEnabled)
            {
                e.Handled = true;
                return;
            }

            switch (e.Action)
            {
                // Refresh rebuilds every check mark from the full current selection instead of
                // applying a single row.
                case CollectionChangeAction.Refresh:
                {
                    int[] rowHandles = AssociatedObject.GetSelectedRowHandles();
                    treeListView.UncheckAllNodes();
                    foreach (int rowHandle in rowHandles)
                    {
                        row = treeListView.GetNodeByRowHandle(rowHandle);
                        row.IsChecked = true;
                    }

                    break;
                }
                case CollectionChangeAction.Add:
                    row.IsChecked = true;
                    break;
                case CollectionChangeAction.Remove:
                    row.IsChecked = false;
                    break;
            }
        }

        protected void TreeListSelectionBehavior_NodeCheckStateChanged(object sender, [NotNull] TreeListNodeEventArgs e)
        {
            // A check that goes past the limit is reverted here, so the else branch below then
            // unselects that row.
            if (e.Node.IsChecked == true && !CheckMaxSelectedRow())
            {
                e.Node.IsChecked = false;
            }

            if (e.Node.IsChecked == true)
            {
                AssociatedObject.SelectItem(e.Node.RowHandle);
            }
            else
            {
                AssociatedObject.UnselectItem(e.Node.RowHandle);
            }
        }

        protected void AssociatedObject_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Any exception from unhooking is swallowed so that unloading continues.
            try
            {
                AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
                ((TreeListView)AssociatedObject.View).NodeCheckStateChanged -= TreeListSelectionBehavior_NodeCheckStateChanged;
            }
            catch
            {
            }
        }

        protected override void OnDetaching()
        {
            // Removing Loaded and Unloaded here ends the cycle that OnAttached started.
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            base.OnDetaching();
        }
    }
}
