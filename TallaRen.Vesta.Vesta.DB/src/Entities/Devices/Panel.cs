using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using TallaRen.Vesta.Common.BuilderXML.Model;

namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Control panel: the root of its devices, zones, tactics and script.</summary>
public class Panel : RootDevice
{
    public bool CheckLoopRs { get; set; }
    public bool CheckPower { get; set; }
    public bool CheckLoopDev { get; set; }
    public bool CheckLeakage { get; set; }
    public bool NoSound { get; set; }
    public EKeepMsg KeepBadMsg { get; set; }
    public EKeepMsg KeepAttentionMsg { get; set; }
    /// <summary>Day of the last written configuration; a new panel starts at day 0, as the XML import reads it.</summary>
    public DateTime DataVersion { get; set; } = PanelConfig.StartDate;

    /// <summary>Configuration format the panel reported; 0 while unknown.</summary>
    public uint Format { get; set; }

    public EPassword[] Password2 { get; set; } = Array.Empty<EPassword>();
    public EPassword[] Password3 { get; set; } = Array.Empty<EPassword>();

    /// <summary>Fire zones and partitions of the panel.</summary>
    [JsonIgnore] public List<Ray> PanelRays { get; set; } = new();
    [JsonIgnore] public List<Group> Groups { get; set; } = new();
    [JsonIgnore] public List<Tactic> Tactics { get; set; } = new();
    [JsonIgnore] public Script? Script { get; set; }
    [JsonIgnore] public List<AccessKey> AccessKeys { get; set; } = new();

    /// <summary>Devices whose messages the panel shows.</summary>
    [JsonIgnore] public List<Device> ShowMsgDevices { get; set; } = new();

    [NotMapped, JsonIgnore]
    public override List<Ray> Rays => PanelRays;

    /// <summary>Every device below the panel.</summary>
    [NotMapped, JsonIgnore]
    public List<Device> ChildrenDevices => Descendants;

    /// <summary>Current drawn by the active devices below the panel.</summary>
    [NotMapped, JsonIgnore]
    public decimal ConsumptionCount => Descendants.Where(item => item.Active).Sum(item => item.DeviceType?.ConsumptionValue ?? 0m);
}
