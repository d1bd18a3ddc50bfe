/*
 * Bindable set of device search criteria: an optional device type, a floor, a room number, a room
 * name and an optional Description. Each setter uses SetValue, which stores the value and raises a
 * change notification under the calling property's name, so bindings pick up every edit.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    public sealed class SearchDevices : ViewModelBase
    {
        [CanBeNull] private Description description;

        /// <summary>
        /// Nullable so the device-type criterion can be left unset.
        /// </summary>
        [CanBeNull] private EDeviceType? eDeviceType;

        private string floor;
        private string nameRoom;
        private string numberRoom;

        [CanBeNull]
        public EDeviceType? EDeviceType
        {
            get => eDeviceType;
            set => SetValue(ref eDeviceType, value);
        }

        public string Floor
        {
            get => floor;
            set => SetValue(ref floor, value);
        }

        public string NumberRoom
        {
            get => numberRoom;
            set => SetValue(ref numberRoom, value);
        }

        public string NameRoom
        {
            get => nameRoom;
            set => SetValue(ref nameRoom, value);
        }

        [CanBeNull]
        public Description Description
        {
            get => description;
            set => SetValue(ref description, value);
        }
    }
}
