/*
 * Contract that returns a DevExpress docking LayoutPanel for the auto-hide group.
 */
using DevExpress.Xpf.Docking;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    public interface IAutoHideGroupService
    {
        LayoutPanel GetAutoHideGroup();
    }
}
