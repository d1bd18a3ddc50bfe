using System.Windows.Input;
using TallaRen.Vesta.Common.Interfaces.Commands;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Base
{
    public abstract partial class ElementNavBarViewModel
    {
        /// <summary>
        ///     Показать настройки элемента
        /// </summary>
        public ICommand ShowSettingsCommand =>
            showSettingsCommand ??= this is IShowSettings showSettings
                ? new DelegateCommand(showSettings.OnShowSettings, showSettings.CanShowSettings)
                : null;
    }
}
