/*
 * Tree list selection behavior that allows up to 2047 selected rows. On load it wires its event
 * handlers and makes the node check marks match the rows already selected.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    internal sealed class ModbusTreeListSelectionBehavior : TreeListSelectionBehavior
    {
        /// <inheritdoc />
        protected override bool CheckMaxSelectedRow()
        {
            // Example: with 2047 rows selected this returns true; with 2048 it returns false.
            return AssociatedObject.View.GetSelectedRows().Count < 2048;
        }

        /// <inheritdoc />
        protected override void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;

            var view = (TreeListView)AssociatedObject.View;
            view.NodeCheckStateChanged += TreeListSelectionBehavior_NodeCheckStateChanged;
            view.CanSelectRow += View_OnCanSelectRow;

            // Handles are captured before UncheckAllNodes so the selection at load is kept, and
            // each of them is checked again.
            int[] selectedRowHandles = AssociatedObject.GetSelectedRowHandles();

            view.UncheckAllNodes();

            selectedRowHandles.ForEach(rowHandle =>
            {
                view.GetNodeByRowHandle(rowHandle).IsChecked = true;
            });
        }
    }
}
