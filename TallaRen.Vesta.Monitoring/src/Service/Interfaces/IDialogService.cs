using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс для показа диалогового окна не сильно привязываясь к реализации
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Просто вкл/выкл прячет окно
        /// </summary>
        bool HideMain { get; set; }

        /// <summary>
        /// Показывает диалоговое окно
        /// </summary>
        /// <param name="window">Окно, которое должно показаться</param>
        /// <returns>Выбрал запуск или отмена</returns>
        bool? ShowDialog(ThemedWindow window);
    }
}
