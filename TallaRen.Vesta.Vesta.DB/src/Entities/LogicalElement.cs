using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>
/// Node of the logical tree: a zone root (its <see cref="Ray"/> or <see cref="Group"/> is set),
/// a branch under a group (<see cref="GroupDevice"/>), or a leaf standing for a <see cref="Device"/>.
/// </summary>
public class LogicalElement : Entity, IAddress, ISortPriority, ILightEntity, ISvgImageSourse
{
    private string? name;

    /// <summary>
    /// The sections rename a zone through its root node; the zone keeps the same name, which the
    /// export and the check read.
    /// </summary>
    public string? Name
    {
        get => name;
        set
        {
            name = value;
            if (Ray != null) Ray.Name = value;
            if (Group != null) Group.Name = value;
        }
    }

    public EGroupDevice GroupDevice { get; set; }

    public Guid? ParentGuid { get; set; }

    [JsonIgnore]
    public LogicalElement? Parent { get; set; }

    [JsonIgnore]
    public List<LogicalElement> Children { get; set; } = new();

    [JsonIgnore]
    public Device? Device { get; set; }

    [JsonIgnore]
    public Ray? Ray { get; set; }

    [JsonIgnore]
    public Group? Group { get; set; }

    [JsonIgnore]
    public List<TacticElement> TacticElements { get; set; } = new();

    /// <summary>The top node of this node's tree (a panel's node, or a general group's).</summary>
    [NotMapped, JsonIgnore]
    public LogicalElement Root => Parent?.Root ?? this;

    /// <summary>The zone node this node belongs to: itself when it is one, else the nearest one up the tree.</summary>
    [NotMapped, JsonIgnore]
    public LogicalElement? ZoneElement => Ray != null || Group != null ? this : Parent?.ZoneElement;

    /// <summary>Dotted address: the panel, then the zone, then the device ("1.3.17").</summary>
    public string? AddressString
    {
        get
        {
            if (addressString != null) return addressString;
            if (Ray != null) return Ray.AddressString;
            if (Group != null) return Group.AddressString;
            if (Device != null) return Device.AddressString;
            return null;
        }
        set => addressString = value;
    }
    private string? addressString;

    /// <summary>The same dotted address, as the script builder reads it.</summary>
    [NotMapped, JsonIgnore]
    public string? Address => AddressString;

    [NotMapped, JsonIgnore]
    public int? AddressPriority => Ray?.Address ?? Group?.Address ?? Device?.AddressPriority;

    [NotMapped, JsonIgnore]
    public int Priority => AddressPriority ?? int.MaxValue;

    [NotMapped, JsonIgnore]
    public string SvgSourse => Ray != null ? "RaySvg" : Group != null ? "GroupSvg" : Device?.SvgSourse ?? "FolderSvg";

    /// <summary>
    /// Numbers the other zones of the zone's panel hold, fire and protection zones alike: the panel's XML names a zone by
    /// its number alone, as <see cref="EntitiesHelper.LogicalElementHelper"/> numbers new zones.
    /// </summary>
    private HashSet<int?> OtherZoneAddresses()
    {
        var panel = Ray?.ParentPanel ?? Group?.ParentPanel;
        return (panel?.Rays.Where(item => item != Ray).Select(item => item.Address) ?? [])
            .Concat(panel?.Groups.Where(item => item != Group).Select(item => (int?)item.Address) ?? []).ToHashSet();
    }

    /// <summary>Zone addresses still free on the zone's panel (the zone's own one included).</summary>
    public List<string> BuildFreeAddressList()
    {
        if (Ray == null && Group == null) return new List<string>();
        var busy = OtherZoneAddresses();
        return Enumerable.Range(1, Ray?.MaxAddress ?? Group!.MaxAddress).Where(a => !busy.Contains(a)).Select(a => a.ToString()).ToList();
    }

    /// <summary>Checks the name and the device; a zone node also its address and, for a fire zone, the number of devices in it.</summary>
    public void Validate()
    {
        ValidateName();
        Device?.Validate();
        if (Ray == null && Group == null) return;
        var address = Ray != null ? Ray.Address : Group!.Address;
        SetError("AddressString", OtherZoneAddresses().Contains(address) ? $"Адрес {address} уже занят" : null);
        if (Ray is { } ray)
        {
            var count = ray.GetDevicesInZone();
            SetError("Ray.CountDetector", count > ray.ReadLogicalMax() ? $"{TallaRen.Vesta.Common.ResManager.CountDetectorInRay}: {count} > {ray.ReadLogicalMax()}" : null, ErrorType.Warning);
        }
    }

    /// <summary>A zone needs a name.</summary>
    public void ValidateName()
    {
        var name = Ray?.Name ?? Group?.Name ?? Name;
        SetError("Name", string.IsNullOrWhiteSpace(name) ? "Не задано название" : null);
    }

    public void LightRelatedElement()
    {
        IsLight = true;
        if (Device != null) Device.IsLight = true;
        Children.ForEach(item => item.LightRelatedElement());
    }

    public void UnsubscribeLightElement()
    {
        IsLight = false;
        if (Device != null) Device.IsLight = false;
        Children.ForEach(item => item.UnsubscribeLightElement());
    }
}
