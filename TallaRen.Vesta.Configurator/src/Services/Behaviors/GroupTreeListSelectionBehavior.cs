/*
 * Caps tree list selection: CheckMaxSelectedRow stays true only while fewer than four rows are
 * selected.
 */
namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    internal sealed class GroupTreeListSelectionBehavior : TreeListSelectionBehavior
    {
        /// <inheritdoc />
        protected override bool CheckMaxSelectedRow()
        {
            return AssociatedObject.View.GetSelectedRows().Count < 4;
        }
    }
}
