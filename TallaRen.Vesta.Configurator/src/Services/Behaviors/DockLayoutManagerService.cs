/*
 * Lets callers dock or hide layout items through the DockLayoutManager the service is attached to;
 * each call recasts AssociatedObject and hands the item to that manager's DockController.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Docking;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    /// <summary>
    /// ServiceBase для DockLayoutManager.
    /// </summary>
    public class DockLayoutManagerService : ServiceBase, IDockLayoutManagerService
    {
        private DockLayoutManager DockLayoutManager => (DockLayoutManager)AssociatedObject;

        /// <inheritdoc />
        public void Dock(BaseLayoutItem item)
        {
            DockLayoutManager.DockController.Dock(item);
        }

        /// <inheritdoc />
        public void Hide(BaseLayoutItem item)
        {
            DockLayoutManager.DockController.Hide(item);
        }
    }
}
