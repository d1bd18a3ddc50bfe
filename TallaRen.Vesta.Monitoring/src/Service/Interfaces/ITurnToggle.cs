using TallaRen.Vesta.VestaSdk;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс для вкл/выкл
    /// </summary>
    internal interface ITurnToggle
    {
        /// <summary>
        /// Текст действия
        /// </summary>
        string TurnOnText { get; }

        /// <summary>
        /// Маска вкл/выкл
        /// </summary>
        string TurnOnGlyph { get; }

        /// <summary>
        /// Выключено
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void TurnOff(IPanelSdk sdk);

        /// <summary>
        /// Включено
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void TurnOn(IPanelSdk sdk, ISplashScreenService screenService);

        /// <summary>
        /// Возможно включить тест
        /// </summary>
        /// <returns></returns>
        bool CanTurnOn();

        /// <summary>
        /// Возможно выключить тест
        /// </summary>
        /// <returns></returns>
        bool CanTurnOff();
    }
}
