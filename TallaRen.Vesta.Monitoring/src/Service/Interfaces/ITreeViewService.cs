using System;

namespace TallaRen.Vesta.Monitoring.Service.Interfaces
{
    /// <summary>
    /// Интерфейс работы со строкой поиска
    /// </summary>
    public interface ITreeViewService
    {
        /// <summary>
        /// Показать строку поиска и установить фокус если указано
        /// </summary>
        /// <param name="moveFocusInSearchPanel">Установить фокус</param>
        void ShowSearchPanel(bool moveFocusInSearchPanel = false);

        /// <summary>
        /// Спрятать строку поиска
        /// </summary>
        void HideSearchPanel();

        /// <summary>
        /// Поменять состояние строки поиска
        /// </summary>
        /// <param name="moveFocusInSearchPanel">Установить фокус</param>
        void SwitchSearchPanelState(bool moveFocusInSearchPanel = false);

        /// <summary>
        /// Развернуть все узлы
        /// </summary>
        void ExpandAllNodes();

        /// <summary>
        /// Свернуть все узлы
        /// </summary>
        void CollapseAllNodes();

        /// <summary>
        /// Переход на таблицу с поиска
        /// </summary>
        void ClearFocus();

        /// <summary>
        /// Обновление данных
        /// </summary>
        /// <param name="action">Действие для обновления</param>
        void UpdateData(Action action);
    }
}
