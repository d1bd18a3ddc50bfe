using Newtonsoft.Json;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Vesta.DB.Entities.Base;

/// <summary>Link between a tactic and a logical element, with the element's role in the tactic.</summary>
public class TacticElement
{
    [JsonIgnore]
    public Guid ElementGuid { get; set; }

    public ETypeTacticElement Type { get; set; }

    [JsonIgnore]
    public Tactic? Tactic { get; set; }

    [JsonIgnore]
    public LogicalElement? LogicalElement { get; set; }
}
