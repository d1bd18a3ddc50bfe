using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using Newtonsoft.Json;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Helpers;

namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>
/// A physical device of the configuration. <see cref="Type"/> is what is stored; what that type
/// is and may hold comes from the device catalogue (<see cref="DeviceType"/>).
/// </summary>
public class Device : Entity, IAddress, ISortPriority, ISvgImageSourse, ILightEntity, INoCompareMessage<Device>
{
    /// <summary>Most zone links (logical elements and devices of the zones it drives) one device takes.</summary>
    public const int MaxLinks = 8;

    public EDeviceType Type { get; set; }
    public string? Name { get; set; }
    public string? SerialNumber { get; set; }
    public int? Address { get; set; }
    public string? AddressString { get; set; }
    public bool Active { get; set; }
    public bool State { get; set; }
    public int CountNoAddressDevice { get; set; }
    public string? Floor { get; set; }
    public string? NumberRoom { get; set; }
    public string? NameRoom { get; set; }
    public string? Notation { get; set; }
    public string? TextForLoading { get; set; }
    public bool IsUniqTextForLoading { get; set; }
    public EPowerSupplyMode PowerSupplyMode { get; set; }
    public bool PSCaseOpening { get; set; }

    /// <summary>Key of <see cref="Parent"/>; null for a root device.</summary>
    [JsonIgnore] public Guid? ParentGuid { get; set; }
    [JsonIgnore] public Device? Parent { get; set; }
    [JsonIgnore] public List<Device> Children { get; set; } = new();
    [JsonIgnore] public Panel? ParentPanel { get; set; }
    [JsonIgnore] public GeneralSetting? Setting { get; set; }
    [JsonIgnore] public Description? Description { get; set; }
    [JsonIgnore] public Keyboard? Keyboard { get; set; }
    [JsonIgnore] public List<LogicalElement> LogicalElements { get; set; } = new();

    /// <summary>Zones whose outputs this device is (the other side is <see cref="Ray.ExitsDevices"/>).</summary>
    [JsonIgnore] public List<Ray> ExitsRays { get; set; } = new();

    [NotMapped, JsonIgnore]
    public IDeviceInfo DeviceType => DeviceInfoHelper.DeviceInfos.GetValueOrDefault(Type)!;

    [NotMapped, JsonIgnore]
    public bool IsCut { get; set; }

    [NotMapped, JsonIgnore]
    public int? AddressPriority => Address;

    [NotMapped, JsonIgnore]
    public int Priority => Address ?? int.MaxValue;

    [NotMapped, JsonIgnore]
    public string SvgSourse => DeviceType?.SvgSourse ?? "ModuleSvg";

    /// <summary>Fire zones this device is in: the zones of its logical nodes.</summary>
    [NotMapped, JsonIgnore]
    public virtual List<Ray> Rays => LogicalElements.Select(item => item.ZoneElement?.Ray).OfType<Ray>().Distinct().ToList();

    /// <summary>Every device below this one.</summary>
    [NotMapped, JsonIgnore]
    public List<Device> Descendants => Children.SelectMany(item => item.Descendants.Prepend(item)).ToList();

    /// <summary>Devices below this one that take an address.</summary>
    [NotMapped, JsonIgnore]
    public int ChildrenCount => Descendants.Count(item => item.Active && item.Address != null);

    /// <summary>Addresses still free below this device.</summary>
    [NotMapped, JsonIgnore]
    public int ChildrenBusyAddressCount => (DeviceType?.MaxChildrenDevice ?? 0) - ChildrenCount;

    /// <summary>Direct children that take an address (the detectors of a loop).</summary>
    [NotMapped, JsonIgnore]
    public int DetectorChildrenCount => Children.Count(item => item.Active && item.Address != null);

    /// <summary>Addresses still free directly below this device.</summary>
    [NotMapped, JsonIgnore]
    public int ChildrenDetectorBusyAddressCount => (DeviceType?.MaxChildrenDevice ?? 0) - DetectorChildrenCount;

    /// <summary>Links of this device's logical nodes (and of those below it) in global tactics.</summary>
    [NotMapped, JsonIgnore]
    public int CountLink => Descendants.Prepend(this)
        .SelectMany(item => item.LogicalElements)
        .SelectMany(item => item.TacticElements)
        .Count(item => item.Tactic is { ParentPanel: null });

    /// <summary>Zone links taken: own logical nodes plus the devices of the zones it drives.</summary>
    [NotMapped, JsonIgnore]
    public int LinkZoneCount => LogicalElements.Count + ExitsRays.Sum(item => item.GetDevicesInZone());

    [NotMapped, JsonIgnore]
    public int MaxLogicalElement => MaxLinks;

    /// <summary>Reads the device group from the <see cref="DeviceGroupAttribute"/> of the type.</summary>
    public static EDeviceGroup GetGroup(EDeviceType type) =>
        typeof(EDeviceType).GetField(type.ToString())?.GetCustomAttribute<DeviceGroupAttribute>()?.Group ?? default;

    /// <summary>
    /// A device needs a name; a device whose serial number is entered by hand needs one; its address must be one that no
    /// other active device of its dotted space holds, as <see cref="GetFreeAddress"/> reckons it.
    /// </summary>
    public void Validate()
    {
        SetError("Name", string.IsNullOrWhiteSpace(Name) ? "Не задано название устройства" : null, ErrorType.Warning);
        SetError("SerialNumber", DeviceType?.IsSerialNumberEditable == true && string.IsNullOrWhiteSpace(SerialNumber) ? TallaRen.Vesta.Common.ResManager.InvalidSerialNumber : null);
        SetError("AddressString", Address is { } address && BusyAddresses().Contains(address) ? $"Адрес {AddressString} уже занят" : null);
    }

    /// <summary>Rebuilds the dotted address of this device and of the devices below it.</summary>
    public void ChangeAddressString()
    {
        AddressString = Parent == null
            ? Address?.ToString()
            : Address == null ? Parent.AddressString : $"{Parent.AddressString}.{Address}";
        Children.ForEach(item => item.ChangeAddressString());
    }

    /// <summary>Addresses this device may take under its parent: those no other active device of its dotted space holds, its own included.</summary>
    public List<string> GetFreeAddress()
    {
        var owner = Parent ?? ParentPanel;
        var max = owner?.DeviceType?.MaxAddress ?? owner?.DeviceType?.MaxChildrenDevice ?? 0;
        var busy = BusyAddresses();
        return Enumerable.Range(1, Math.Max(max, 0)).Where(item => !busy.Contains(item)).Select(item => item.ToString()).ToList();
    }

    /// <summary>
    /// The addresses the other active devices of this device's dotted space hold: those below its nearest addressed
    /// ancestor, reached through devices that take no address (a module's inputs stand beside the detectors of its line).
    /// </summary>
    private HashSet<int> BusyAddresses()
    {
        var owner = Parent ?? ParentPanel;
        while (owner is { Address: null } && (owner.Parent ?? owner.ParentPanel) is { } above && above != owner) owner = above;
        return InAddressSpace(owner?.Children ?? new List<Device>())
            .Where(item => item != this && item.Active && item.Address != null)
            .Select(item => item.Address!.Value)
            .ToHashSet();
    }

    private static IEnumerable<Device> InAddressSpace(IEnumerable<Device> devices) =>
        devices.SelectMany(item => item.Address == null ? InAddressSpace(item.Children) : new[] { item });

    /// <summary>The nearest aspiration device above this one.</summary>
    public Device? GetParentAspiration()
    {
        for (var item = Parent; item != null; item = item.Parent)
            if (item.DeviceType?.Mode == EDeviceMode.Aspiration) return item;
        return null;
    }

    /// <summary>Sets the power mode of a power module and whether its case-opening button is used.</summary>
    public void UpdatePowerSupply(List<Device> rootDevices, EPowerSupplyMode mode, bool psCaseOpening)
    {
        PowerSupplyMode = mode;
        PSCaseOpening = psCaseOpening;
    }

    /// <summary>Describes how the stored settings of another copy of this device differ; empty when they agree.</summary>
    public virtual string GetNoCompareMessage(Device element)
    {
        var differences = new List<string>();
        if (element.Type != Type) differences.Add($"{nameof(Type)}: {Type} <> {element.Type}");
        if (element.SerialNumber != SerialNumber) differences.Add($"{nameof(SerialNumber)}: {SerialNumber} <> {element.SerialNumber}");
        if (element.Address != Address) differences.Add($"{nameof(Address)}: {Address} <> {element.Address}");
        if (element.Active != Active) differences.Add($"{nameof(Active)}: {Active} <> {element.Active}");
        if (element.GetCRC() != GetCRC() && differences.Count == 0) differences.Add("Настройки отличаются");
        return string.Join(Environment.NewLine, differences);
    }

    public void LightRelatedElement()
    {
        IsLight = true;
        LogicalElements.ForEach(item => item.IsLight = true);
    }

    public void UnsubscribeLightElement()
    {
        IsLight = false;
        LogicalElements.ForEach(item => item.IsLight = false);
    }
}
