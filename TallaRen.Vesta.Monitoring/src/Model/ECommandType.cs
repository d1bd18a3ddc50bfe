namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Типы команд в панели пожаротушения
    /// </summary>
    public enum ECommandType
    {
        /// <summary>
        /// Блокировка
        /// </summary>
        Block,

        /// <summary>
        /// Выключить
        /// </summary>
        AutoOff,

        /// <summary>
        /// Включение задержки
        /// </summary>
        DelayedStart,

        /// <summary>
        /// Выйти из теста
        /// </summary>
        TestExit,

        /// <summary>
        /// Войти в тест
        /// </summary>
        TestEntry,

        /// <summary>
        /// Получить текст конфигурации по протоколу 
        /// </summary>
        GetTextForLoadedConfiguration,

        /// <summary>
        /// Получить тип устройства
        /// </summary>
        CollectDeviceType,

        /// <summary>
        /// Развернуть все узлы
        /// </summary>
        ExpandAllNodes,

        /// <summary>
        /// Свернуть все узлы
        /// </summary>
        CollapseAllNodes,
    }
}
