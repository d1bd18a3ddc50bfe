/*
 * Declares an auto-off action run through an IPanelSdk, plus two boolean checks.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    interface IAutoOff
    {
        void AutoOff(IPanelSdk sdk);

        bool VisibleAutoOff();

        bool CanAutoOff();
    }
}
