using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Entry of the description catalogue (an abbreviation and what it stands for), kept as a tree.</summary>
public class Description
{
    public Guid ElementGuid { get; set; }

    public string? Abbreviation { get; set; }
    public string? Notation { get; set; }
    public bool IsDefaultDescription { get; set; }

    public Guid? ParentGuid { get; set; }

    [JsonIgnore]
    public Description? Parent { get; set; }

    public List<Description> Children { get; set; } = new();
}
