using TallaRen.Vesta.VestaSdk;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс для получения аналогового сигнала
    /// </summary>
    internal interface IGetAnalogSignal
    {
        /// <summary>
        /// Получить аналоговый сигнал
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        /// <param name="splashScreenService">Сервис заставки</param>
        void GetAnalogSignal(IPanelSdk sdk, ISplashScreenService splashScreenService);

        /// <summary>
        /// Проверить стоит ли показывать кнопку получения запрашиваемой величины
        /// </summary>
        /// <returns>Да/Нет</returns>
        bool VisibleGetAnalogSignal();

        /// <summary>
        /// Проверить можно ли запустить получение запрашиваемой величины
        /// </summary>
        /// <returns>Да/Нет</returns>
        bool CanGetAnalogSignal();
    }
}
