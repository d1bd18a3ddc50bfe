using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities.Base;

/// <summary>Base of a keyboard and of its keys, leds, sections and shared leds.</summary>
public abstract class KeyboardElement : Entity
{
    public string? Name { get; set; }

    /// <summary>This element's Guid as text (the id of its row in the views).</summary>
    [NotMapped, JsonIgnore]
    public string ElementId => ElementGuid.ToString();

    /// <summary>Guid (as text) of the element this one hangs off: the keyboard's device, or the keyboard.</summary>
    [NotMapped, JsonIgnore]
    public virtual string? ParentElementId => null;
}
