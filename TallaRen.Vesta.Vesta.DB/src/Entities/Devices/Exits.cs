using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Output module with its line checks (on and off state of each line).</summary>
public class AMKDevice : ExitDevice, IPrototype<Device>
{
    public bool NetCheckModeOn { get; set; }
    public bool NetCheckModeOff { get; set; }
    public bool NetCheckModeButtonOn { get; set; }
    public bool NetCheckModeButtonOff { get; set; }
    public bool NetCheckMode1On { get; set; }
    public bool NetCheckMode1Off { get; set; }
    public bool NetCheckMode2On { get; set; }
    public bool NetCheckMode2Off { get; set; }

    /// <summary>The eight line checks in the order the panel takes them.</summary>
    [NotMapped, JsonIgnore]
    public List<bool> NetCheckMode => new()
    {
        NetCheckModeOn, NetCheckModeOff, NetCheckModeButtonOn, NetCheckModeButtonOff,
        NetCheckMode1On, NetCheckMode1Off, NetCheckMode2On, NetCheckMode2Off
    };

    /// <summary>A detached copy of the stored settings (no key, no links).</summary>
    public Device CreateDeepCopy() => JsonConvert.DeserializeObject<AMKDevice>(JsonConvert.SerializeObject(this))!;
}

/// <summary>Sounder: tone and light.</summary>
public class SirenDevice : ExitDevice
{
    public ETonality Tonality { get; set; }
    public ELightMode LightMode { get; set; }
}
