/*
 * Wraps the Win32 file dialogs, a supplied folder browser and modal themed windows for view
 * models. Each picker returns false on cancel and otherwise stores its result in Path or Paths,
 * which the caller reads after a true return. HideMain raises PropertyChanged while a modal window
 * is open, so bindings see it change.
 */
using TallaRen.Vesta.Configurator.Services.Interfaces;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;

namespace TallaRen.Vesta.Configurator.Services
{
    internal sealed class DialogService : IDialogService, INotifyPropertyChanged
    {
        private bool hideMain;
        private const string DbFilter = @"Файл конфигурации Melradex Vesta(*.svc)|*.svc|All files(*.*)|*.*";
        private const string XmlFilter = @"XML files(*.xml)|*.xml|All files(*.*)|*.*";

        public bool HideMain
        {
            get => hideMain;
            set => Set(ref hideMain, value);
        }

        #region Interface impl

        public bool SaveDialog()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = DbFilter,
            };

            // Only an explicit false counts as cancel, and Path then keeps its previous value.
            if (dialog.ShowDialog() == false)
                return false;

            Path = dialog.FileName;
            return true;
        }

        public bool OpenDialog()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = DbFilter,
            };

            if (dialog.ShowDialog() == false)
                return false;

            Path = dialog.FileName;
            return true;
        }
        public bool OpenFolderDialog(IFolderBrowserDialogService folderBrowserDialogService)
        {
            // The folder choice is made by the passed service; only its ResultPath is copied.
            if (!folderBrowserDialogService.ShowDialog())
                return false;
            
            Path = folderBrowserDialogService.ResultPath;
            return true;
        }

        public bool MultiOpenDialog()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = XmlFilter,
                Multiselect = true,
            };

            if (dialog.ShowDialog() == false)
                return false;

            // With Multiselect on, FileNames holds every chosen file rather than just the first.
            Paths = dialog.FileNames;
            return true;
        }

        public bool? ShowDialog(ThemedWindow window)
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The window is owned by App.CurrentWindow and centred over it.
            window.Owner = App.CurrentWindow;

            // HideMain stays true only while the modal call blocks, and it is reset once the
            // window closes, whatever result the window returns.
            HideMain = true;

            var res = window.ShowDialog();

            HideMain = false;

            return res;
        }

        /// <summary>
        /// Path and Paths stay null until a dialog of their kind succeeds.
        /// </summary>
        public string Path { get; set; } = null!;

        public string[] Paths { get; set; } = null!;

        #endregion

        #region Implement INotifyPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        [SuppressMessage("ReSharper", "CommentTypo")]
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null!)
        {
            // Setting the same value again raises no event.
            if (Equals(field, value))
                return;

            field = value;

            OnPropertyChanged(propertyName);
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null!)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
