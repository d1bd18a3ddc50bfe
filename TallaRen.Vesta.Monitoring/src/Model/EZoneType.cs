namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Тип зоны
    /// </summary>
    internal enum EZoneType
    {
        /// <summary>
        /// Неизвестная
        /// </summary>
        None,

        /// <summary>
        /// Дымовая зона
        /// </summary>
        Ray,
        
        /// <summary>
        /// Группа
        /// </summary>
        Group,

        /// <summary>
        /// Включение/выключение
        /// </summary>
        OnOff,
    }
}
