using System.Windows.Media;

namespace TallaRen.Vesta.Monitoring.Model.Interface
{
    /// <summary>
    /// Интерфейс выдачи статуса
    /// </summary>
    internal interface IStatus
    {
        /// <summary>
        /// Статус полученного значения
        /// </summary>
        Color Status { get; }
    }
}
