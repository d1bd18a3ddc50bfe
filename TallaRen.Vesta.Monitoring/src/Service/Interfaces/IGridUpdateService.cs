namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс для обновления dataGrid как можно большим количеством способов
    /// </summary>
    public interface IGridUpdateService
    {
        /// <summary>
        /// Начать обновление
        /// </summary>
        void BeginDataUpdate();

        /// <summary>
        /// Завершить обновление
        /// </summary>
        void EndDataUpdate();

        /// <summary>
        /// Обновить данные в таблице
        /// </summary>
        void RefreshData();
    }
}
