using TallaRen.Vesta.VestaSdk;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Запрос версии извещателя
    /// </summary>
    internal interface IGetVersion
    {
        /// <summary>
        /// Запросить версию
        /// </summary>
        /// <param name="sdk">Сдк панели</param>
        /// <param name="splashScreenService">Свойство показывания сплеш-скрина</param>
        void GetVersion(IPanelSdk sdk, ISplashScreenService splashScreenService);
    }
}
