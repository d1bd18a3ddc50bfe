using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка запроса типа устройства
    /// </summary>
    internal interface IGetDeviceType
    {
        /// <summary>
        /// Запрос типа устройства
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void GetDeviceType(IPanelSdk sdk);
    }
}
