using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>A panel's tactic (task), or a global tactic (system) when it has no <see cref="ParentPanel"/>.</summary>
public class Tactic
{
    /// <summary>Most output zones one tactic drives.</summary>
    public const int MaxCountOutputZone = 16;

    [JsonIgnore]
    public Guid ElementGuid { get; set; }

    public string? Name { get; set; }
    public ETacticType Type { get; set; }
    public EGlobalTactic GlobalTactic { get; set; }

    [JsonIgnore]
    public Panel? ParentPanel { get; set; }

    [JsonIgnore]
    public List<TacticElement> TacticElements { get; set; } = new();
}
