using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>A device that is written a configuration of its own (a panel, a Modbus gateway).</summary>
public abstract class RootDevice : Device
{
    public bool CheckConnectRs1 { get; set; }
    public bool CheckConnectRs2 { get; set; }

    /// <summary>Configuration last written to the device.</summary>
    public string? OldConfig { get; set; }

    /// <summary>Configuration built for the next write.</summary>
    [NotMapped, JsonIgnore]
    public string? NewConfig { get; set; }

    /// <summary>True when what is built now equals what the device holds.</summary>
    public bool CompareConfig() => string.Equals(NewConfig, OldConfig, StringComparison.Ordinal);
}
