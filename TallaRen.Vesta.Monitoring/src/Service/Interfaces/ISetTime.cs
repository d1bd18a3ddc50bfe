using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс для установки времени на устройстве
    /// </summary>
    internal interface ISetTime
    {
        /// <summary>
        /// Установить время
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        void SetTime(IPanelSdk sdk);
    }
}
