using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка запуска пожарного старта
    /// </summary>
    internal interface IStartFireZone
    {
        /// <summary>
        /// Запуск немедленного старта пожар-зоны
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void StartFireZone(IPanelSdk sdk);

        /// <summary>
        /// Можно запустить немедленный старт пожар-зоны
        /// </summary>
        /// <returns></returns>
        bool CanStartFireZone();
    }
}
