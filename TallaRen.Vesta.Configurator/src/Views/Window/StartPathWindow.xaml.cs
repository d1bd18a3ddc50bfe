/*
 * Startup dialog that applies the theme stored in the application settings and saves it as the
 * application theme when it is created. It closes with a true result as soon as the grid's
 * selected item changes.
 */
using System.Windows;
using Settings = TallaRen.Vesta.Configurator.Properties.Settings;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    public sealed partial class StartPathWindow : ThemedWindow
    {
        public StartPathWindow()
        {
            InitializeComponent();
            ApplicationThemeHelper.ApplicationThemeName = Settings.Default.Theme;
            ApplicationThemeHelper.SaveApplicationThemeName();
        }

        /// <summary>
        /// Any change of the selected item ends the dialog, so the caller reads the choice after
        /// the dialog returns.
        /// </summary>
        private void DataControlBase_OnSelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
