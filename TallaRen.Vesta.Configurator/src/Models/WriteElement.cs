/*
 * Bindable state for writing a configuration to one device. Name, progress, arguments, device
 * mode, an optional file path and the IsOk/IsFail result flags raise change notifications through
 * SetValue. RootDevice and NewConfig are plain auto-properties that notify nothing.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    public sealed class WriteElement : ViewModelBase
    {
        private string arguments;
        private string filePath;
        private bool isFail;
        /// <summary>
        /// IsOk and IsFail are stored separately, and nothing in this class keeps them mutually
        /// exclusive.
        /// </summary>
        private bool isOk;
        private EDeviceMode mode;
        private string name;
        private int progress;

        /// <summary>
        /// Changes to RootDevice and NewConfig are not announced to bindings.
        /// </summary>
        public Device? RootDevice { get; set; }

        public string NewConfig { get; set; }

        public string Name
        {
            get => name;
            set => SetValue(ref name, value);
        }

        public int Progress
        {
            get => progress;
            set => SetValue(ref progress, value);
        }

        public string Arguments
        {
            get => arguments;
            set => SetValue(ref arguments, value);
        }

        public bool IsFail
        {
            get => isFail;
            set => SetValue(ref isFail, value);
        }

        public EDeviceMode Mode
        {
            get => mode;
            set => SetValue(ref mode, value);
        }
        
        public string? FilePath
        {
            get => filePath;
            set => SetValue(ref filePath, value);
        }

        public bool IsOk
        {
            get => isOk;
            set => SetValue(ref isOk, value);
        }
    }
}
