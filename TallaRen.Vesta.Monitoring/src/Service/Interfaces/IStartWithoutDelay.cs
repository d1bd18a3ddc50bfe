using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка запуска немедленного старта
    /// </summary>
    internal interface IStartWithoutDelay
    {
        /// <summary>
        /// Старт без задержек
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        void StartWithoutDelay(IPanelSdk sdk);

        /// <summary>
        /// Проверка старта без задержек
        /// </summary>
        /// <returns></returns>
        bool CanStartWithoutDelay();
    }
}
