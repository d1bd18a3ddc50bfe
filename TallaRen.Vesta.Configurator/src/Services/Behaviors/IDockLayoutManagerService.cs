/*
 * Contract to dock or hide a DevExpress BaseLayoutItem in a layout.
 */
using DevExpress.Xpf.Docking;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    public interface IDockLayoutManagerService
    {
        void Dock(BaseLayoutItem item);
        void Hide(BaseLayoutItem item);
    }
}
