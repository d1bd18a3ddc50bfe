/*
 * A keyboard's shared indicator as a stored entity: its address and type, the settings FailType,
 * Sound, Use and Devices, and the link to its keyboard. ClearSettings resets those settings, and
 * GetNoCompareMessage reports a difference in them against another keyboard element.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Shared indicator of a keyboard (power, fault, alarm...) and the elements it shows.</summary>
public class PublicLed : KeyboardElement, ISelectedElement, ISvgImageSourse, INoCompareMessage<KeyboardElement>
{
    public int Address { get; set; }
    public ELedType Type { get; set; }
    public EFailType FailType { get; set; }
    public bool Sound { get; set; }
    public bool Use { get; set; }

    [JsonIgnore]
    public Keyboard? Keyboard { get; set; }

    [JsonIgnore]
    public List<LogicalElement> Devices { get; set; } = new();

    [NotMapped, JsonIgnore] public bool IsSelected { get; set; }

    [NotMapped, JsonIgnore]
    public override string? ParentElementId => Keyboard?.ElementGuid.ToString();

    [NotMapped, JsonIgnore]
    public string SvgSourse => "KeyboardSvg";

    /// <summary>
    /// Keeps Address, Type and Name, so the led keeps its slot and is still matched by type when
    /// settings are pasted.
    /// </summary>
    public void ClearSettings()
    {
        FailType = default;
        Sound = false;
        Use = false;
        Devices.Clear();
    }

    /// <summary>
    /// Empty when the element is not a PublicLed or all three settings match; Devices is not
    /// compared.
    /// </summary>
    public string GetNoCompareMessage(KeyboardElement element) =>
        element is PublicLed other && (other.Use != Use || other.Sound != Sound || other.FailType != FailType)
            ? $"{Name}: {Use}/{Sound}/{FailType} <> {other.Use}/{other.Sound}/{other.FailType}"
            : string.Empty;
}
