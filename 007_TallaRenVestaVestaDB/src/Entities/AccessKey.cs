using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Access key (a code and what it allows), bound to panels, keyboards, keys and logical elements.</summary>
public class AccessKey : Entity, ISvgImageSourse
{
    public string? Name { get; set; }
    public string? Code { get; set; }
    public EAccessKeyAction Action { get; set; }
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

    // Selections of the edit dialogs; not stored.
    [NotMapped, JsonIgnore] public List<object> RaysLogicalElementsList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> GroupsLogicalElementsList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> EntriesLogicalElementsList { get; set; } = new();
    [NotMapped, JsonIgnore] public List<object> ExitsLogicalElementsList { get; set; } = new();

    [NotMapped, JsonIgnore]
    public string SvgSourse => "KeyboardSvg";

    /// <summary>A key needs a name, a code of digits and an action.</summary>
    public void Validate()
    {
        SetError("Name", string.IsNullOrWhiteSpace(Name) ? "Не задано название ключа" : null, ErrorType.Warning);
        SetError("Code", string.IsNullOrEmpty(Code) || !Code.All(char.IsDigit) ? "Код ключа должен состоять из цифр" : null);
        SetError("Action", Action == EAccessKeyAction.None ? "Не задано назначение ключа" : null, ErrorType.Warning);
    }
}
