using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Indicator of a keyboard.</summary>
public class Led : KeyboardElement, IDescribed, ISelectedElement, ISvgImageSourse, INoCompareMessage<KeyboardElement>
{
    [JsonIgnore]
    public int Address { get; set; }

    public ELedMode? Mode { get; set; }
    public bool Sound { get; set; }
    public ESwitchElement ESwitchElement { get; set; }
    public string? Description { get; set; }
    public double FontSize { get; set; }
    public EOrientation Orientation { get; set; }

    [JsonIgnore]
    public Keyboard? Keyboard { get; set; }

    [JsonIgnore] public List<LogicalElement> DeviceLogicalElements { get; set; } = new();
    [JsonIgnore] public List<LogicalElement> ZoneLogicalElements { get; set; } = new();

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
        Mode = null;
        Sound = false;
        ESwitchElement = default;
        Description = null;
        DeviceLogicalElements.Clear();
        ZoneLogicalElements.Clear();
    }

    public string GetNoCompareMessage(KeyboardElement element) =>
        element is Led other && (other.Mode != Mode || other.Sound != Sound)
            ? $"{Name}: {Mode}/{Sound} <> {other.Mode}/{other.Sound}"
            : string.Empty;
}
