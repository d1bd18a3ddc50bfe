/*
 * Opens a themed window modally, centred over App.CurrentWindow, and keeps HideMain true while the
 * dialog is open so that bound views can react to it.
 */
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using System.Windows;

namespace TallaRen.Vesta.Monitoring.Service
{
    /// <summary>
    /// Shows modal windows over the current window of the application.
    /// </summary>
    internal sealed class DialogService : BindableBase, IDialogService
    {
        private bool hideMain;

        /// <summary>
        /// SetValue raises a change notification, so bindings see HideMain turn on before the
        /// dialog opens and off after it closes.
        /// </summary>
        public bool HideMain
        {
            get => hideMain;
            set => SetValue(ref hideMain, value);
        }

        public bool? ShowDialog(ThemedWindow window)
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.Owner = App.CurrentWindow;

            HideMain = true;
            var res = window.ShowDialog();
            HideMain = false;

            return res;
        }
    }
}
