using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка состояний задержки
    /// </summary>
    internal interface IDelayedStartToggle
    {
        /// <summary>
        /// Отложенный старт запущен
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void DelayedStart(IPanelSdk sdk);

        /// <summary>
        /// Проверка запущен ли отложенный старт
        /// </summary>
        /// <returns></returns>
        bool CanDelayedStart();

        /// <summary>
        /// Задержка остановлена
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void SuspendLaunch(IPanelSdk sdk);

        /// <summary>
        /// Проверить задержка остановлена или запущена
        /// </summary>
        /// <returns></returns>
        bool IsDelayed();

        /// <summary>
        /// Можно остановить отложенный старт
        /// </summary>
        /// <returns></returns>
        bool CanSuspendLaunch();
    }
}
