using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Поддержка блокировки/разблокировки
    /// </summary>
    internal interface IBlockToggle
    {
        /// <summary>
        /// Заблокировано
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void Block(IPanelSdk sdk);

        /// <summary>
        /// Заблокировано
        /// </summary>
        /// <returns></returns>
        bool IsBlocked();

        /// <summary>
        /// Разблокировано
        /// </summary>
        /// <param name="sdk">Sdk панели</param>
        void Unblock(IPanelSdk sdk);

        /// <summary>
        /// Можно заблокировать
        /// </summary>
        /// <returns></returns>
        bool CanBlock();

        /// <summary>
        /// Можно разблокировать
        /// </summary>
        /// <returns></returns>
        bool CanUnblock();

        /// <summary>
        /// Показывать опции BLOCK/UNBLOCK
        /// </summary>
        bool VisibleBlock();
    }
}
