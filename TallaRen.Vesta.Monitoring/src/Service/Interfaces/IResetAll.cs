/*
 * Contract for a single ResetAll call made on a concrete PanelSdk.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    internal interface IResetAll
    {
        void ResetAll(PanelSdk sdk);
    }
}
