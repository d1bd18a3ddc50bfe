namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Тип подключения
    /// </summary>
    internal enum EConnect
    {
        /// <summary>
        /// Порт
        /// </summary>
        RS485,

        /// <summary>
        /// Сеть
        /// </summary>
        Ethernet,
    }
}
