using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Button of a keyboard.</summary>
public class Key : KeyboardElement, IDescribed, ISelectedElement, ISvgImageSourse, INoCompareMessage<KeyboardElement>
{
    [JsonIgnore]
    public int Address { get; set; }

    public EKeyType Type { get; set; }
    public EKeyAction? Action { get; set; }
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

    // Selections of the edit dialogs and copy/paste; not stored.
    [NotMapped, JsonIgnore] public List<object> AccessKeysList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> RaysLogicalElementsList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> GroupsLogicalElementsList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> EntriesLogicalElementsList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> ExitsLogicalElementsList { get; set; } = new();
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
        ESwitchElement = default;
        Description = null;
        AccessKeys.Clear();
        DeviceLogicalElements.Clear();
        ZoneLogicalElements.Clear();
    }

    public string GetNoCompareMessage(KeyboardElement element) =>
        element is Key other && (other.Type != Type || other.Action != Action || other.Access != Access)
            ? $"{Name}: {Type}/{Action}/{Access} <> {other.Type}/{other.Action}/{other.Access}"
            : string.Empty;
}
