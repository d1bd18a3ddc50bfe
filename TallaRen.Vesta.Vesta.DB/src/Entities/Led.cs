/*
 * Models one indicator of a keyboard layout: its mode, sound flag, text and look, and the zones or
 * devices it shows. Setting Mode also sets ESwitchElement through SwitchElementOf, so the kind of
 * element the led takes follows its mode. A direct set of ESwitchElement stands until Mode is set
 * again. The list properties give views over the stored links, and GetNoCompareMessage reports how
 * another led differs.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Indicator of a keyboard.</summary>
public class Led : KeyboardElement, IDescribed, ISelectedElement, ISvgImageSourse, INoCompareMessage<KeyboardElement>
{
    /// <summary>
    /// The address is not written to JSON, so a serialized led carries no grid position.
    /// </summary>
    [JsonIgnore]
    public int Address { get; set; }

    private ELedMode? mode;

    /// <summary>What the led shows; the kind of its elements follows it.</summary>
    public ELedMode? Mode
    {
        get => mode;
        set
        {
            mode = value;
            // For example, BlockZone gives Zone, ValveState gives Device, and null or any mode not
            // listed gives None.
            ESwitchElement = SwitchElementOf(value);
        }
    }

    /// <summary>The zone modes show zones, the device modes devices; the others take no elements.</summary>
    public static ESwitchElement SwitchElementOf(ELedMode? mode) => mode switch
    {
        ELedMode.FireZone or ELedMode.StartZone or ELedMode.BlockZone => ESwitchElement.Zone,
        ELedMode.AlarmDevice or ELedMode.NotActiveDeviceGreen or ELedMode.ActiveDeviceRed or ELedMode.BlockDevice or ELedMode.BadNetDevice
            or ELedMode.PowerDevice or ELedMode.ValveState => ESwitchElement.Device,
        _ => ESwitchElement.None
    };

    public bool Sound { get; set; }
    public ESwitchElement ESwitchElement { get; set; }
    public string? Description { get; set; }
    public double FontSize { get; set; }
    public EOrientation Orientation { get; set; }

    [JsonIgnore]
    public Keyboard? Keyboard { get; set; }

    [JsonIgnore] public List<LogicalElement> DeviceLogicalElements { get; set; } = new();
    [JsonIgnore] public List<LogicalElement> ZoneLogicalElements { get; set; } = new();

    // The picks of the edit dialog and of the keyboards section, as the stored links.
    [NotMapped, JsonIgnore]
    public List<object> RaysLogicalElementsList
    {
        // Fire-zone and protection-zone picks share ZoneLogicalElements and are told apart by
        // LinkKind, and each read builds a new LinkSelection over the stored list.
        get => new LinkSelection<LogicalElement>(ZoneLogicalElements, LinkKind.FireZone);
        set => LinkSelection<LogicalElement>.Replace(ZoneLogicalElements, LinkKind.FireZone, value);
    }

    [NotMapped, JsonIgnore]
    public List<object> GroupsLogicalElementsList
    {
        get => new LinkSelection<LogicalElement>(ZoneLogicalElements, LinkKind.ProtectionZone);
        set => LinkSelection<LogicalElement>.Replace(ZoneLogicalElements, LinkKind.ProtectionZone, value);
    }

    [NotMapped, JsonIgnore]
    public List<object> EntriesLogicalElementsList
    {
        // Entry and exit picks share DeviceLogicalElements in the same way.
        get => new LinkSelection<LogicalElement>(DeviceLogicalElements, LinkKind.Entry);
        set => LinkSelection<LogicalElement>.Replace(DeviceLogicalElements, LinkKind.Entry, value);
    }

    [NotMapped, JsonIgnore]
    public List<object> ExitsLogicalElementsList
    {
        get => new LinkSelection<LogicalElement>(DeviceLogicalElements, LinkKind.Exit);
        set => LinkSelection<LogicalElement>.Replace(DeviceLogicalElements, LinkKind.Exit, value);
    }

    [NotMapped, JsonIgnore] public bool IsSelected { get; set; }

    [NotMapped, JsonIgnore]
    public override string? ParentElementId => Keyboard?.ElementGuid.ToString();

    [NotMapped, JsonIgnore]
    public string SvgSourse => "KeyboardSvg";


    public void ClearSetting()
    {
        Mode = null;
        Sound = false;
        // Setting Mode to null above already set ESwitchElement through SwitchElementOf(null).
        // This line then leaves it at the enum's default value instead.
        ESwitchElement = default;
        Description = null;
        DeviceLogicalElements.Clear();
        ZoneLogicalElements.Clear();
    }

    /// <summary>
    /// Only Mode and Sound are compared. An element that is not a Led gives an empty string, and so
    /// does a led that matches.
    /// </summary>
    public string GetNoCompareMessage(KeyboardElement element) =>
        element is Led other && (other.Mode != Mode || other.Sound != Sound)
            ? $"{Name}: {Mode}/{Sound} <> {other.Mode}/{other.Sound}"
            : string.Empty;
}
