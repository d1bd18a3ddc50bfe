/*
 * Row model for a keyboard found by serial number. It maps the raw keyboard type code to a device
 * type and records whether the repository already holds a device with that serial and type. Its
 * command adds the keyboard by driving an AddDeviceWindowViewModel in code and then passing the
 * resulting devices to the repository.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.Models;

using DevExpress.Mvvm;

using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class KeyboardListViewModel
{
    private readonly byte keyboardType;
    private readonly IRepositoryManager manager;

    public KeyboardListViewModel(byte keyboardType, string keyboardSerial, IRepositoryManager manager)
    {
        this.keyboardType = keyboardType;
        KeyboardSerial = keyboardSerial;
        this.manager = manager;
        // IsAdded is computed once here and is not recomputed after OnAddDevices runs.
        IsAdded = manager.AllDevices.Any(device =>
            device.SerialNumber == KeyboardSerial && device.Type == KeyboardEDeviceType);
    }

    public EDeviceType KeyboardEDeviceType =>
        GetKeyboardEDeviceType();

    public string KeyboardSerial { get; }

    public bool IsAdded { get; }

    public ICommand AddDevicesCommand =>
        new DelegateCommand(OnAddDevices);

    /// <summary>
    /// Codes 17 to 21 map to specific types. Any other code falls back to KeyboardIcIC9K1, so 42
    /// gives the same type as 17.
    /// </summary>
    private EDeviceType GetKeyboardEDeviceType() =>
        keyboardType switch
        {
            17 => EDeviceType.KeyboardIcIC9K1,
            18 => EDeviceType.KeyboardIcIC3K3,
            19 => EDeviceType.KeyboardIc9K1,
            20 => EDeviceType.KeyboardIc3K3,
            21 => EDeviceType.Modbus,
            _ => EDeviceType.KeyboardIcIC9K1
        };

    private void OnAddDevices()
    {
        // Adding stops early when a panel already has this serial number.
        var addedRegion =
            manager.Panels.FirstOrDefault(item =>
                item.SerialNumber == KeyboardSerial);
        if (addedRegion is not null)
        {
            return;
        }

        var addVm = new AddDeviceWindowViewModel(null, manager);
        // First throws if no listed device type matches KeyboardEDeviceType.
        addVm.SelectedDeviceType =
            addVm.DeviceTypes.First(it =>
                it.Type == KeyboardEDeviceType);

        // Every settings entry gets the keyboard serial before AddDeviceCommand builds Devices
        // from them.
        addVm.DeviceSettings.ForEach(it => { it.Serial = KeyboardSerial; });

        addVm.AddDeviceCommand.Execute(null);

        // The devices built by the helper view model are saved through the repository manager.
        manager.AddNewDevices(addVm.Devices);
    }
}
