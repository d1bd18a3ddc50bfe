/*
 * Contract for copying, cutting, cancelling and pasting Device entities. It holds the copied set
 * and a bindable device collection. Paste receives the target device, the devices and a repository
 * manager.
 */
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface ICopyPasteDeviceService
    {
        HashSet<Device> CopyDevices { get; }
        Device CopyDevice { get; set; }

        ObservableCollection<Device> Devices { get; set; }

        void OnCopyDevice(IEnumerable<Device> devices);
        void OnCutDevice(IEnumerable<Device> devices);
        void OnCancelCopying();
        void OnPasteDevice(Device selectedDevice, IEnumerable<Device> devices, IRepositoryManager manager);
    }
}
