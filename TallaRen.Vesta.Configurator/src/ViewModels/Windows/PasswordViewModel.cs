/*
 * Collects up to eight key presses into Passwords and confirms them by closing the current window
 * with a positive dialog result. Confirming is enabled only at exactly eight keys. A sequence made
 * entirely of Keyboard1 is refused with a warning instead.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    #region Using

    using System.Collections.ObjectModel;
    using System.Linq;

    using Annotations;

    using Base;

    using Common.Enums;

    using DevExpress.Mvvm;

    using Templates;

    #endregion

    public sealed class PasswordViewModel : ViewModelBase
    {
        public PasswordViewModel()
        {
            Passwords = new ObservableCollection<EPassword>();
        }

        public ObservableCollection<EPassword> Passwords { get; set; }

        [NotNull]
        public System.Windows.Input.ICommand ClickCommand =>
            new DelegateCommand<EPassword>(OnClick);

        [NotNull]
        public System.Windows.Input.ICommand ConfirmClickCommand =>
            new DelegateCommand(OnConfirmClick, CanConfirm);

        private void OnClick(EPassword password)
        {
            // Example: with 8 keys already stored, the next click clears the list and stores the
            // new key as the first of a fresh sequence.
            if (this.Passwords.Count < 8)
            {
                this.Passwords.Add(password);
            }
            else
            {
                this.Passwords.Clear();
                Passwords.Add(password);
            }
        }

        private bool CanConfirm()
        {
            return this.Passwords.Count == 8;
        }

        private void OnConfirmClick()
        {
            if (this.Passwords.All(item => item == EPassword.Keyboard1))
            {
                Ask.Warning(Common.ResManager.IncorrectPassword);
            }
            else if (App.CurrentWindow != null)
            {
                App.CurrentWindow.DialogResult = true;
            }
        }
    }
}
