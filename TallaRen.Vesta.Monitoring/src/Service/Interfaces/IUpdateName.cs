using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка запроса имени зоны из панели
    /// </summary>
    internal interface IUpdateName
    {
        /// <summary>
        /// Обновить имя из панели
        /// </summary>
        /// <param name="sdk"></param>
        void UpdateName(IPanelSdk sdk);
    }
}
