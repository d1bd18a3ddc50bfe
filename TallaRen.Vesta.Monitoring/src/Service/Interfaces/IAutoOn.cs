using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка включения узла
    /// </summary>
    internal interface IAutoOn
    {
        /// <summary>
        /// Включено
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void AutoOn(IPanelSdk sdk);

        /// <summary>
        /// Показывать опцию включение узла
        /// </summary>
        /// <returns></returns>
        bool VisibleAutoOn();

        /// <summary>
        /// Можно включить узел
        /// </summary>
        /// <returns></returns>
        bool CanAutoOn();
    }
}
