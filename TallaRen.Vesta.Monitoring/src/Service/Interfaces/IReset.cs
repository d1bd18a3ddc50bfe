using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка сброса
    /// </summary>
    internal interface IReset
    {
        /// <summary>
        /// Сброс
        /// </summary>
        /// <param name="sdk"></param>
        void Reset(IPanelSdk sdk);
    }
}
