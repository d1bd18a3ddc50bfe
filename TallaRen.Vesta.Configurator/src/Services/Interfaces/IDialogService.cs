/*
 * Contract for save, open, folder and multi-select dialogs and for showing a ThemedWindow, with
 * Path, Paths and HideMain as settable state.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IDialogService
    {
        public string Path { get; set; }

        public string[] Paths { get; set; }

        public bool HideMain { get; set; }

        public bool SaveDialog();
        public bool OpenDialog();
        public bool OpenFolderDialog(IFolderBrowserDialogService folderBrowserDialogService);
        public bool MultiOpenDialog();
        public bool? ShowDialog(ThemedWindow window);
    }
}
