using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка включения/выключения
    /// </summary>
    internal interface IAutoToggle
    {
        /// <summary>
        /// Включено
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void AutoOn(IPanelSdk sdk);

        /// <summary>
        /// Выключено
        /// </summary>
        /// <returns></returns>
        bool IsAutoOff();

        /// <summary>
        /// Выключен
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void AutoOff(IPanelSdk sdk);

        /// <summary>
        /// Можно выключить
        /// </summary>
        /// <returns></returns>
        bool CanAutoOff();

        /// <summary>
        /// Можно включить
        /// </summary>
        /// <returns></returns>
        bool CanAutoOn();

        /// <summary>
        /// Показывать опции ВЫКЛ/ВКЛ
        /// </summary>
        bool VisibleAuto();
    }
}
