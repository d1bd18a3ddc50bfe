using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Access key (a code and what it allows), bound to panels, keyboards, keys and logical elements.</summary>
public class AccessKey : Entity, ISvgImageSourse
{
    public string? Name { get; set; }
    public string? Code { get; set; }
    private EAccessKeyAction action;

    /// <summary>What the key does; the kind of its elements follows it.</summary>
    public EAccessKeyAction Action
    {
        get => action;
        set
        {
            action = value;
            ESwitchElement = SwitchElementOf(value);
        }
    }

    public ESwitchElement ESwitchElement { get; set; }

    [JsonIgnore]
    public List<Panel> Panels { get; set; } = new();

    [JsonIgnore]
    public List<Keyboard> Keyboards { get; set; } = new();

    [JsonIgnore]
    public List<Key> Keys { get; set; } = new();

    [JsonIgnore]
    public List<LogicalElement> DeviceLogicalElements { get; set; } = new();

    [JsonIgnore]
    public List<LogicalElement> ZoneLogicalElements { get; set; } = new();

    // The add dialog's picks, as the stored links.
    [NotMapped, JsonIgnore]
    public List<object> RaysLogicalElementsList
    {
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
        get => new LinkSelection<LogicalElement>(DeviceLogicalElements, LinkKind.Entry);
        set => LinkSelection<LogicalElement>.Replace(DeviceLogicalElements, LinkKind.Entry, value);
    }

    [NotMapped, JsonIgnore]
    public List<object> ExitsLogicalElementsList
    {
        get => new LinkSelection<LogicalElement>(DeviceLogicalElements, LinkKind.Exit);
        set => LinkSelection<LogicalElement>.Replace(DeviceLogicalElements, LinkKind.Exit, value);
    }

    // The access-keys section's picks of keyboards and keys, as the stored links; a keyboard's section takes none.
    [NotMapped, JsonIgnore]
    public List<object> KeyboardElementsList => new LinkSelection<Keyboard>(Keyboards, _ => true, new LinkSelection<Key>(Keys, _ => true));

    [NotMapped, JsonIgnore]
    public string SvgSourse => "KeyboardSvg";

    /// <summary>
    /// The zone actions take zones, the device actions devices (as the add dialog shows them and the
    /// XML export and import write and read them); the others take no elements.
    /// </summary>
    public static ESwitchElement SwitchElementOf(EAccessKeyAction action) => action switch
    {
        EAccessKeyAction.ResetZone or EAccessKeyAction.StartZoneNow or EAccessKeyAction.StartZoneDelay or EAccessKeyAction.BlockZoneOn
            or EAccessKeyAction.BlockZoneOff or EAccessKeyAction.BlockZoneSwitch or EAccessKeyAction.ZoneAutoOn or EAccessKeyAction.ZoneAutoOff
            or EAccessKeyAction.ZoneAutoSwitch => ESwitchElement.Zone,
        EAccessKeyAction.BlockDeviceOn or EAccessKeyAction.BlockDeviceOff or EAccessKeyAction.BlockDeviceSwitch => ESwitchElement.Device,
        _ => ESwitchElement.None
    };

    /// <summary>A key needs a name, a code of digits and an action.</summary>
    public void Validate()
    {
        SetError("Name", string.IsNullOrWhiteSpace(Name) ? "Не задано название ключа" : null, ErrorType.Warning);
        SetError("Code", string.IsNullOrEmpty(Code) || !Code.All(char.IsDigit) ? "Код ключа должен состоять из цифр" : null);
        SetError("Action", Action == EAccessKeyAction.None ? "Не задано назначение ключа" : null, ErrorType.Warning);
    }
}
