using DevExpress.Mvvm;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Vesta.DB.Models;

/// <summary>
/// One row of the add/edit device dialogs: the device to be made and its settings. A row with
/// <see cref="Children"/> stands for a module whose sub-modules are the child rows. A row takes
/// a free address when it is active: a root device among the other roots, any other device
/// among the devices of its panel; the other rows of the dialog count as taken.
/// </summary>
public class DeviceSetting : BindableBase
{
    private readonly int number;
    private readonly Device? parentDevice;
    private readonly Func<ICollection<DeviceSetting>> getSettings;
    private readonly List<Device> rootDevices;
    private readonly List<Device> allDevices;
    private bool? active;
    private int? address;
    private string? serial;

    /// <summary>A new row of the add dialog; the dialog adds it and its child rows itself.</summary>
    public DeviceSetting(EDeviceType type, int number, GeneralSetting setting, Device? parent,
        Func<ICollection<DeviceSetting>> getSettings, List<Device> rootDevices, List<Device> allDevices)
    {
        this.number = number;
        parentDevice = parent;
        this.getSettings = getSettings;
        this.rootDevices = rootDevices;
        this.allDevices = allDevices;
        GeneralSetting = setting;
        DeviceType = type;
        DeviceInfo = DeviceInfoHelper.DeviceInfos[type];
        Id = Guid.NewGuid().ToString();
        // A range below 100 counts from the module's or interface's serial, so it is filled in.
        if (DeviceInfo.MaxSerialNumber < 100)
        {
            serial = Math.Min(DeviceInfo.MinSerialNumber + number, DeviceInfo.MaxSerialNumber).ToString();
        }

        // The address is taken when the row is switched on, once it stands among the dialog's rows.
        active = DeviceInfo.DefaultDeviceActive;
    }

    /// <summary>
    /// The rows of an existing device for the edit dialog: this row and one child row for each of
    /// its sub-modules are put into the dialog's collection.
    /// </summary>
    public DeviceSetting(EDeviceType type, int number, string serial, GeneralSetting setting,
        Func<ICollection<DeviceSetting>> getSettings, Device parent, List<Device> rootDevices, List<Device> allDevices)
        : this(type, number, setting, parent, getSettings, rootDevices, allDevices)
    {
        this.serial = serial;
        Address = parent.Address;
        getSettings().Add(this);
        DeviceHelper.GetMultiModulesList(type).ForEach(item =>
        {
            var child = new DeviceSetting(item, number, setting, parent, getSettings, rootDevices, allDevices)
            {
                ParentId = Id,
                Parent = this
            };
            Children.Add(child);
            getSettings().Add(child);
        });
    }

    public string Id { get; set; }
    public string? ParentId { get; set; }
    public DeviceSetting? Parent { get; set; }
    public List<DeviceSetting> Children { get; set; } = new();

    public EDeviceType DeviceType { get; set; }
    public IDeviceInfo DeviceInfo { get; }
    public GeneralSetting GeneralSetting { get; }

    /// <summary>
    /// Null on a module row whose sub-modules differ; setting it sets them all. Each setting, even
    /// to the same value, takes the row's address anew, in row order, so the rows of one dialog
    /// take distinct ones.
    /// </summary>
    public bool? Active
    {
        get => active;
        set
        {
            SetValue(ref active, value);
            if (value.HasValue) Children.ForEach(item => item.Active = value);
            UpdateAddress();
        }
    }

    public int? Address
    {
        get => address;
        set => SetValue(ref address, value);
    }

    public string? Serial
    {
        get => serial;
        set => SetValue(ref serial, value);
    }

    public ETypeEntry? TypeEntry { get; set; }
    public EEntryTypeSignal? TypeEntrySignal { get; set; }
    public EExitTypeSignal? TypeExitSignal { get; set; }
    public EPower? PowerOff { get; set; }
    public EPowerSupplyMode PowerSupplyMode { get; set; }
    public bool PSCaseOpening { get; set; }

    /// <summary>The device made from this row, so that the rows below it find their module.</summary>
    internal Device? Device { get; set; }

    /// <summary>The next row like this one, with the given serial and its own child rows.</summary>
    public DeviceSetting Clone(string serial)
    {
        var clone = new DeviceSetting(DeviceType, number, GeneralSetting, parentDevice, getSettings, rootDevices, allDevices)
        {
            Serial = serial,
            ParentId = ParentId,
            TypeEntry = TypeEntry,
            TypeEntrySignal = TypeEntrySignal,
            TypeExitSignal = TypeExitSignal,
            PowerOff = PowerOff,
            PowerSupplyMode = PowerSupplyMode,
            PSCaseOpening = PSCaseOpening
        };
        clone.active = Active;
        clone.UpdateAddress();
        Children.ForEach(item =>
        {
            var child = item.Clone(item.Serial);
            child.ParentId = clone.Id;
            child.Parent = clone;
            child.Address = null;
            clone.Children.Add(child);
        });
        return clone;
    }

    /// <summary>Takes the lowest free address while active and addressable, else none.</summary>
    public void UpdateAddress()
    {
        Address = Active == true && !DeviceType.IsFakeDevice() && DeviceInfo.MaxAddress > 0 ? FindFreeAddress() : null;
    }

    private int? FindFreeAddress()
    {
        var isRoot = DeviceInfo.IsRootDevice;
        var panel = PanelOf(parentDevice);
        var taken = (isRoot
                ? rootDevices.Select(item => item.Address)
                : allDevices.Where(item => item.Active && !item.DeviceType.IsRootDevice && PanelOf(item) == panel).Select(item => item.Address))
            .Concat(getSettings().Concat(Parent?.Children ?? new List<DeviceSetting>())
                .Where(item => item != this && item.DeviceInfo.IsRootDevice == isRoot)
                .Select(item => item.Address))
            .Where(item => item.HasValue)
            .Select(item => item!.Value)
            .ToHashSet();
        var free = Enumerable.Range(1, DeviceInfo.MaxAddress).FirstOrDefault(item => !taken.Contains(item));
        return free == 0 ? null : free;
    }

    private static Device? PanelOf(Device? device) => device as Panel ?? device?.ParentPanel;
}
