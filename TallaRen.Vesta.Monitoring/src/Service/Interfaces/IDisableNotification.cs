using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс для отключения оповещения
    /// </summary>
    internal interface IDisableNotification
    {
        /// <summary>
        /// Отключить оповещение
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        void DisableNotification(IPanelSdk sdk);
    }
}
