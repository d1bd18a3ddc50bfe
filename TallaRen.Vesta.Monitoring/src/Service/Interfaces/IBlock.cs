/*
 * Declares a block action run through an IPanelSdk, plus two boolean checks.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    interface IBlock
    {
        void Block(IPanelSdk sdk);

        bool VisibleBlock();

        bool CanBlock();
    }
}
