/*
 * Backs the general settings view. It exposes the repository's GeneralSetting, shows the database
 * connection string from configuration, keeps the view layout in user settings, and offers
 * commands to change or clear the configuration password. The layout is restored on window load,
 * saved by SaveLayout and cleared by RestoreSettingsControl.
 */
using System;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.Extensions.Options;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Settings;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Configurator.Properties;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class GeneralUserControlViewModel : ElementNavBarViewModel
    {
        private readonly IRepositoryManager manager;

        public GeneralUserControlViewModel(IOptions<Database> options, IRepositoryManager manager)
        {
            this.manager = manager;
            // FPath is computed once here from the bound Database options.
            FPath = Option.GetConnectionStrings(options.Value);
        }

        public GeneralSetting GeneralSetting => manager.GeneralSetting;
        
        public string FPath { get; set; }

        public override void OnWindowLoaded()
        {
            if (!string.IsNullOrEmpty(Settings.Default.GeneralLayout))
            {
                LayoutSerializationService.Deserialize(Settings.Default.GeneralLayout);     
            }
            
            // ClearHistory runs after the layout is restored, whether or not a saved layout
            // existed.
            ClearHistory();
        }

        public override void SaveLayout()
        {
            Settings.Default.GeneralLayout = LayoutSerializationService.Serialize();
            base.SaveLayout();
        }

        [NotNull]
        public override Lazy<UserControl> RestoreSettingsControl()
        {
            // With the stored layout cleared, the next OnWindowLoaded skips deserializing and the
            // new control opens with its defaults.
            Settings.Default.GeneralLayout = null;
            return new Lazy<UserControl>(() => new GeneralUserControl{DataContext = this});
        }
        
        /// <summary>
        /// ShowDialog blocks until the password window closes, and the window receives this
        /// GeneralSetting instance.
        /// </summary>
        public ICommand ChangePasswordCommand =>
            new DelegateCommand(() =>
                new PasswordWindow(string.Empty, false, GeneralSetting).ShowDialog());

        /// <summary>
        /// Clearing sets PasswordConfig to an empty string, not null.
        /// </summary>
        public ICommand ClearPasswordCommand =>
            new DelegateCommand(() => 
                GeneralSetting.PasswordConfig = string.Empty);
    }
}
