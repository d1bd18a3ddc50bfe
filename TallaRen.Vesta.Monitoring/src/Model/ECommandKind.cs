namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Вид комманды
    /// </summary>
    public enum ECommandKind
    {
        /// <summary>
        /// Действие
        /// </summary>
        Action,

        /// <summary>
        /// Запрос
        /// </summary>
        Query,
    }
}
