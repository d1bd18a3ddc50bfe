using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Automation script of a panel: its text, and the condition tree and actions built from it.</summary>
public class Script
{
    [JsonIgnore]
    public Guid ElementGuid { get; set; }

    public string? Name { get; set; }
    public string? Code { get; set; }

    [JsonIgnore]
    public Panel? Panel { get; set; }

    /// <summary>Root of the conditions (edited in the script view, not stored).</summary>
    [NotMapped, JsonIgnore]
    public LogicOperatorScriptElement OperatorScriptElement { get; set; } = new();

    /// <summary>What the script does when its conditions hold (edited in the script view, not stored).</summary>
    [NotMapped, JsonIgnore]
    public List<ActionScriptElement> Actions { get; set; } = new();
}
