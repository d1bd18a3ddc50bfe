/*
 * Declares a suspend-launch action run through an IPanelSdk, plus separate visibility and
 * permission checks.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    interface ISuspendLaunch
    {
        void SuspendLaunch(IPanelSdk sdk);

        bool VisibleSuspendLaunch();

        bool CanSuspendLaunch();
    }
}
