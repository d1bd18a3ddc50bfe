using System.Reflection;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Vesta.DB.Models;

namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>Builds devices from the rows of the add-device dialog and the XML import.</summary>
public static class DeviceHelper
{
    /// <summary>Index of a device's byte in the panel's auxiliary data: two bytes a device, from address 1.</summary>
    public static int CalcAuxDataIndex(int address) => 2 * (address - 1);

    /// <summary>The sub-modules of a fake device; withCaseOpening adds a power supply unit's case-opening button.</summary>
    public static List<EDeviceType> GetMultiModulesList(EDeviceType type, bool withCaseOpening = false) =>
        DeviceTypeHelper.GetChildren(type, withCaseOpening);

    /// <summary>
    /// The serial of a fake device: the serial of its sub-modules without the last digit and with
    /// an "X" in its place, as the device search shows the module ("1234567X").
    /// </summary>
    public static string GetSerialFakeDevice(Device device)
    {
        var serial = device.Children
            .Select(item => long.TryParse(item.SerialNumber, out var value) ? value : (long?)null)
            .FirstOrDefault(item => item.HasValue);
        return serial.HasValue ? $"{serial.Value / 10}X" : device.SerialNumber ?? string.Empty;
    }

    /// <summary>Place of the type inside its group of the add-device list.</summary>
    public static int GetDevicePriority(EDeviceType type) =>
        typeof(EDeviceType).GetField(type.ToString())?.GetCustomAttribute<DeviceGroupAttribute>()?.Priority ?? int.MaxValue;

    /// <summary>The floors named on the devices, in order.</summary>
    public static ObservableCollection<string> GetFloors(GeneralSetting setting) =>
        new(setting.Devices.Select(item => item.Floor).OfType<string>().Where(item => item.Length > 0).Distinct().OrderBy(item => item));

    /// <summary>
    /// The lowest address a device of that kind may take: a root device among the root devices,
    /// any other among the active devices of the parent's panel; null when none is free.
    /// </summary>
    public static int? GetAddress(Device? parent, IEnumerable<Device> rootDevices, IDeviceInfo deviceInfo)
    {
        var panel = parent as Panel ?? parent?.ParentPanel;
        var devices = deviceInfo.IsRootDevice
            ? rootDevices
            : panel?.ChildrenDevices.Where(item => item.Active) ?? Enumerable.Empty<Device>();
        var taken = devices.Where(item => item.Address.HasValue).Select(item => item.Address!.Value).ToHashSet();
        var free = Enumerable.Range(1, Math.Max(deviceInfo.MaxAddress, 0)).FirstOrDefault(item => !taken.Contains(item));
        return free == 0 ? null : free;
    }

    /// <summary>A device at the top of the tree from a dialog row.</summary>
    public static Device AddRootDevice(DeviceSetting setting, EDeviceType type) => Build(setting, type, null);

    /// <summary>
    /// A device under the parent from a dialog row; the row of a sub-module goes under the device
    /// made from its module's row. As in the XML import, a sub-module given by its offset takes
    /// its module's serial (a multiple of ten) plus the offset, and a fake module shows the
    /// serial of its sub-modules with an "X" for the last digit.
    /// </summary>
    public static Device AddModuleDevice(DeviceSetting setting, Device parent, EDeviceType type)
    {
        var module = setting.Parent?.Device;
        var device = Build(setting, module == null ? type : setting.DeviceType, module ?? parent);
        if (module == null) return device;
        if (long.TryParse(device.SerialNumber, out var offset) && offset < 100
            && long.TryParse(module.SerialNumber?.Replace("X", "0"), out var serial))
            device.SerialNumber = (serial / 10 * 10 + offset).ToString();
        module.Children.Add(device);
        if (module.Type.IsFakeDevice() && long.TryParse(device.SerialNumber, out var full) && full >= 100)
            module.SerialNumber = GetSerialFakeDevice(module);
        return device;
    }

    /// <summary>A module under the parent from a dialog row, with a device for each of its child rows.</summary>
    public static IEnumerable<Device> AddModuleAndChildren(Device parent, EDeviceType type, DeviceSetting setting)
    {
        var module = Build(setting, type, parent);
        var devices = new List<Device> { module };
        setting.Children.ForEach(item =>
        {
            var child = Build(item, item.DeviceType, module);
            module.Children.Add(child);
            devices.Add(child);
        });
        return devices;
    }

    /// <summary>
    /// A power module under the parent with as many outputs as its power supply mode gives (one,
    /// three or four), and the case-opening relay when that is used. Returns the given devices
    /// followed by the new ones.
    /// </summary>
    public static List<Device> AddPowerSupply(string serial, Device parent, EDeviceType type, List<Device> rootDevices,
        DeviceSetting setting, List<Device> devices)
    {
        var module = Build(setting, type, parent);
        module.SerialNumber = serial;
        module.PowerSupplyMode = setting.PowerSupplyMode;
        module.PSCaseOpening = setting.PSCaseOpening;
        parent.Children.Add(module);
        var result = devices.ToList();
        result.Add(module);
        foreach (var outputType in GetPowerModuleOutputs(setting.PowerSupplyMode, setting.PSCaseOpening))
        {
            var output = DeviceTypeHelper.CreateDevice(outputType);
            output.SerialNumber = long.TryParse(serial, out var number)
                ? (number / 10 * 10 + output.DeviceType.MinSerialNumber).ToString()
                : serial;
            output.Active = true;
            output.State = true;
            output.Setting = setting.GeneralSetting;
            output.Parent = module;
            output.ParentPanel = module.ParentPanel;
            output.Address = GetAddress(parent, rootDevices, output.DeviceType);
            module.Children.Add(output);
            output.ChangeAddressString();
            result.Add(output);
        }

        return result;
    }

    internal static List<EDeviceType> GetPowerModuleOutputs(EPowerSupplyMode mode, bool caseOpening)
    {
        var count = mode switch
        {
            EPowerSupplyMode.Three => 3,
            EPowerSupplyMode.Four => 4,
            _ => 1
        };
        var outputs = DeviceTypeHelper.PowerSupplyUnits[EDeviceType.PowerSupply].Take(count).ToList();
        if (caseOpening) outputs.Add(EDeviceType.ExitRtD03WithRele);
        return outputs;
    }

    private static Device Build(DeviceSetting setting, EDeviceType type, Device? parent)
    {
        var device = DeviceTypeHelper.CreateDevice(type);
        var info = device.DeviceType;
        device.SerialNumber = setting.Serial;
        device.Address = setting.Address;
        device.Active = setting.Active ?? false;
        device.State = true;
        device.Setting = setting.GeneralSetting;
        device.Parent = parent;
        device.ParentPanel = parent as Panel ?? parent?.ParentPanel;
        device.PowerSupplyMode = setting.PowerSupplyMode;
        device.PSCaseOpening = setting.PSCaseOpening;
        switch (device)
        {
            case EntryDevice entry:
                entry.TypeEntry = setting.TypeEntry ?? info.DefaultTypeEntry;
                entry.TypeSignal = setting.TypeEntrySignal ?? info.DefaultEntryTypeSignal;
                break;
            case ExitDevice exit:
                exit.Signal = setting.TypeExitSignal ?? info.DefaultExitTypeSignal;
                exit.PowerOff = setting.PowerOff ?? default;
                break;
        }

        device.ChangeAddressString();
        setting.Device = device;
        return device;
    }
}
