/*
 * Dialog that either checks a typed four-character password against an expected one or writes a
 * new one into a settings object. Passing a setting to the constructor selects the second mode and
 * labels the button Save instead of Input. The click handler closes with a true result on success.
 * A wrong password shows a warning, and the third failure closes the dialog with a false result.
 */
using System.Windows;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window
{
    public partial class PasswordWindow : ThemedWindow
    {
        private readonly string password;
        private readonly GeneralSetting setting;
        private int attempt;

        public PasswordWindow(string password, bool whileLogging, GeneralSetting setting = null)
        {
            InitializeComponent();
            WhileLogging = whileLogging;
            this.password = password;
            this.setting = setting;
            attempt = 0;
            Height = WhileLogging ? 120 : 170;
            Button.Content = setting == null ? ResManager.Input : ResManager.Save;
        }

        public bool WhileLogging {get;}

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Input that is null or not exactly four characters long is ignored and does not count
            // as an attempt.
            if (PasswordBoxEdit.Password?.Length != 4)
                return;

            // In this mode the stored password is never compared, so any four characters are
            // accepted as the new value.
            if (setting != null)
            {
                setting.PasswordConfig = PasswordBoxEdit.Password;
                DialogResult = true;
                return;
            }
            
            if (this.password == PasswordBoxEdit.Password)
            {
                DialogResult = true;
                return;
            }

            Templates.Ask.Warning(ResManager.IncorrectPassword);
            attempt++;
            // Example: the first and second failures leave the dialog open, and the third raises
            // attempt to 3 and closes it with false.
            if (attempt > 2)
                DialogResult = false;
        }
    }
}
