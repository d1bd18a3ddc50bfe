/*
 * Bindable state for one panel in a read list: whether it should be read, its type, serial number,
 * loading text and device mode. Every setter goes through SetProperty with its own property name,
 * so bound views receive a property-changed notification when a value is edited.
 */
using TallaRen.Vesta.Common.Enums;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    public sealed class ReadPanel : ViewModelBase
    {
        private bool isNeedRead;
        private string serialNumber;
        private string textForLoading;
        private string? type;
        private EDeviceMode mode;

        public bool IsNeedRead
        {
            get => isNeedRead;
            set
            {
                // SetProperty stores the value and raises the notification only when the new value
                // differs from the stored one.
                SetProperty(ref isNeedRead, value, nameof(IsNeedRead));
            }
        }

        public string? Type
        {
            get => type;
            set
            {
                SetProperty(ref type, value, nameof(Type));
            }
        }

        public string? SerialNumber
        {
            get => serialNumber;
            set
            {
                SetProperty(ref serialNumber, value, nameof(SerialNumber));
            }
        }

        public string TextForLoading
        {
            get => textForLoading;
            set
            {
                SetProperty(ref textForLoading, value, nameof(TextForLoading));
            }
        }

        public EDeviceMode Mode
        {
            get => mode;
            set
            {
                SetProperty(ref mode, value, nameof(Mode));
            }
        }
    }
}
