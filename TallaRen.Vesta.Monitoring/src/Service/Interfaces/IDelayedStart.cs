/*
 * Declares a delayed-start action run through an IPanelSdk, with only a CanDelayedStart check.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    interface IDelayedStart
    {
        void DelayedStart(IPanelSdk sdk);

        bool CanDelayedStart();
    }
}
