/*
 * Declares an unblock action run through an IPanelSdk, plus two boolean checks.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    interface IUnblock
    {
        void Unblock(IPanelSdk sdk);

        bool VisibleUnblock();

        bool CanUnblock();
    }
}
