/*
 * Exposes the LayoutPanel this service is attached to, recasting AssociatedObject on each call, so
 * attaching the service to any other control type makes GetAutoHideGroup throw.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Mvvm.UI;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    /// <summary>
    /// ServiceBase для панели автоскрытия.
    /// </summary>
    public class AutoHideGroupService : ServiceBase, IAutoHideGroupService
    {
        private LayoutPanel AutoHideGroup => (LayoutPanel)AssociatedObject;

        /// <inheritdoc />
        public LayoutPanel GetAutoHideGroup()
        {
            return AutoHideGroup;
        }
    }
}
