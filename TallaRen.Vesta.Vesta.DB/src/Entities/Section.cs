/*
 * A keyboard section as a stored entity: its address, its display settings, the group it watches,
 * and its lists of fire zones and door, leakage and done devices. The lists and the links stay out
 * of JSON, and selection is state that is not stored.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Section of a keyboard: a protection zone with its fire zones and its door, leakage and done devices.</summary>
public class Section : KeyboardElement, IDescribed, ISelectedElement, ISvgImageSourse, INoCompareMessage<KeyboardElement>
{
    public int Address { get; set; }
    public bool LeakageSound { get; set; }
    public string? Description { get; set; }
    public double FontSize { get; set; }
    public EOrientation Orientation { get; set; }

    [JsonIgnore]
    public Keyboard? Keyboard { get; set; }

    [JsonIgnore]
    public Group? Zone { get; set; }

    [JsonIgnore] public List<Ray> FireZones { get; set; } = new();
    [JsonIgnore] public List<Device> DoorDevices { get; set; } = new();
    [JsonIgnore] public List<Device> LeakageDevices { get; set; } = new();
    [JsonIgnore] public List<Device> DoneOkDevices { get; set; } = new();

    [NotMapped, JsonIgnore] public bool IsSelected { get; set; }

    [NotMapped, JsonIgnore]
    public override string? ParentElementId => Keyboard?.ElementGuid.ToString();

    [NotMapped, JsonIgnore]
    public string SvgSourse => "ZoneSvg";


    /// <summary>
    /// Resets what the section watches but keeps Address, FontSize and Orientation, so its place
    /// and look on the keyboard stay.
    /// </summary>
    public void ClearSettings()
    {
        Zone = null;
        LeakageSound = false;
        Description = null;
        FireZones.Clear();
        DoorDevices.Clear();
        LeakageDevices.Clear();
        DoneOkDevices.Clear();
    }

    /// <summary>
    /// Zones are compared by their Address rather than by reference; Description and the device
    /// lists are not compared.
    /// </summary>
    public string GetNoCompareMessage(KeyboardElement element) =>
        element is Section other && (other.Zone?.Address != Zone?.Address || other.LeakageSound != LeakageSound)
            ? $"{Name}: {Zone?.AddressString}/{LeakageSound} <> {other.Zone?.AddressString}/{other.LeakageSound}"
            : string.Empty;
}
