/*
 * Models one button of a keyboard layout: its kind, action, access level, text and look, and the
 * zones, devices and access keys it acts on. Setting Action also sets ESwitchElement through
 * SwitchElementOf, so the kind of element the key takes follows its action. ESwitchElement can
 * still be set directly, and the next set of Action overwrites it. The list properties give edit
 * dialogs views over the stored link lists, and GetNoCompareMessage reports how another key
 * differs.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Button of a keyboard.</summary>
public class Key : KeyboardElement, IDescribed, ISelectedElement, ISvgImageSourse, INoCompareMessage<KeyboardElement>
{
    /// <summary>
    /// The address is not written to JSON, so a serialized key carries no grid position.
    /// </summary>
    [JsonIgnore]
    public int Address { get; set; }

    public EKeyType Type { get; set; }
    private EKeyAction? action;

    /// <summary>What the key does; the kind of its elements follows it.</summary>
    public EKeyAction? Action
    {
        get => action;
        set
        {
            action = value;
            // For example, StartZoneNow gives Zone, BlockDeviceOff gives Device, and null or any
            // action not listed gives None.
            ESwitchElement = SwitchElementOf(value);
        }
    }

    /// <summary>The zone actions take zones, the device actions devices; the others take no elements.</summary>
    public static ESwitchElement SwitchElementOf(EKeyAction? action) => action switch
    {
        EKeyAction.ResetZone or EKeyAction.StartZoneNow or EKeyAction.StartZoneDelay or EKeyAction.BlockZoneOn or EKeyAction.BlockZoneOff
            or EKeyAction.BlockZoneSwitch or EKeyAction.ZoneAutoOn or EKeyAction.ZoneAutoOff or EKeyAction.ZoneAutoSwitch => ESwitchElement.Zone,
        EKeyAction.BlockDeviceOn or EKeyAction.BlockDeviceOff or EKeyAction.BlockDeviceSwitch => ESwitchElement.Device,
        _ => ESwitchElement.None
    };

    public EKeyAccess Access { get; set; }
    public ESwitchElement ESwitchElement { get; set; }
    public string? Description { get; set; }
    public double FontSize { get; set; }
    public EOrientation Orientation { get; set; }

    [JsonIgnore]
    public Keyboard? Keyboard { get; set; }

    [JsonIgnore] public List<AccessKey> AccessKeys { get; set; } = new();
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
        // Entry and exit picks likewise share DeviceLogicalElements and are told apart by
        // LinkKind.Entry and LinkKind.Exit.
        get => new LinkSelection<LogicalElement>(DeviceLogicalElements, LinkKind.Entry);
        set => LinkSelection<LogicalElement>.Replace(DeviceLogicalElements, LinkKind.Entry, value);
    }

    [NotMapped, JsonIgnore]
    public List<object> ExitsLogicalElementsList
    {
        get => new LinkSelection<LogicalElement>(DeviceLogicalElements, LinkKind.Exit);
        set => LinkSelection<LogicalElement>.Replace(DeviceLogicalElements, LinkKind.Exit, value);
    }

    // The access keys picked in the keyboards section and carried by copy/paste, as the stored ones.
    [NotMapped, JsonIgnore]
    public List<object> AccessKeysList
    {
        // Access keys pass a filter that accepts every item instead of a LinkKind.
        get => new LinkSelection<AccessKey>(AccessKeys, _ => true);
        set => LinkSelection<AccessKey>.Replace(AccessKeys, _ => true, value);
    }

    [NotMapped, JsonIgnore] public bool IsSelected { get; set; }

    [NotMapped, JsonIgnore]
    public override string? ParentElementId => Keyboard?.ElementGuid.ToString();

    [NotMapped, JsonIgnore]
    public string SvgSourse => "KeyboardSvg";


    public void ClearSetting()
    {
        Type = default;
        Action = null;
        Access = default;
        // Setting Action to null above already ran SwitchElementOf(null). This line then sets the
        // enum's default value, and that is the value the key ends with.
        ESwitchElement = default;
        Description = null;
        AccessKeys.Clear();
        DeviceLogicalElements.Clear();
        ZoneLogicalElements.Clear();
    }

    /// <summary>
    /// Only Type, Action and Access are compared, so a differing description, font or set of links
    /// gives no message. An element that is not a Key gives an empty string.
    /// </summary>
    public string GetNoCompareMessage(KeyboardElement element) =>
        element is Key other && (other.Type != Type || other.Action != Action || other.Access != Access)
            ? $"{Name}: {Type}/{Action}/{Access} <> {other.Type}/{other.Action}/{other.Access}"
            : string.Empty;
}
