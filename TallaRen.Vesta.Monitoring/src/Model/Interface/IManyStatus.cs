namespace TallaRen.Vesta.Monitoring.Model.Interface
{
    /// <summary>
    /// Перечисляет состояния, котоые прийдется проверять
    /// </summary>
    internal interface IManyStatus
    {
        /// <summary>
        /// Проверка необходимости проверять несколько состояний
        /// </summary>
        /// <returns></returns>
        bool IsManyStatus();
    }
}
