/*
 * Detector kinds that extend EntryDevice with their own settings, held as enums, flags and an int.
 * These properties are public, read-write, and neither NotMapped nor JsonIgnore, so Entity.GetCRC
 * folds each into the checksum. A changed setting therefore alters the device's CRC, which
 * Device.GetNoCompareMessage can then report.
 */
namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Heat detector.</summary>
public class IPTDevice : EntryDevice
{
    public ENoBadNet NoBadNet { get; set; }
    public ERiseFire RiseFire { get; set; }
    public int TermFire { get; set; }
}

/// <summary>Smoke detector.</summary>
public class IPDDevice : EntryDevice, ISmokeDevice
{
    public ENoBadNet NoBadNet { get; set; }
    public EPreDust PreDust { get; set; }
    public ESmokeDay SmokeDay { get; set; }
}

/// <summary>Linear (laser) smoke detector.</summary>
public class IPDLDevice : EntryDevice, ISmokeDevice
{
    public EPreDust PreDust { get; set; }
    public ESensitivity Sensitivity { get; set; }
    public ESlowComp SlowComp { get; set; }
}

/// <summary>Flame detector.</summary>
public class IPFDevice : EntryDevice
{
    public EThresholdLevel ThresholdLevel { get; set; }
    /// <summary>
    /// A flag, so GetCRC writes it into the checksum text as True or False.
    /// </summary>
    public bool IsHeating { get; set; }
    public EFireDetectorType FireDetectorType { get; set; }
    public EPerformanceMode PerformanceMode { get; set; }
}

/// <summary>Detector that only has the network-fault setting.</summary>
public class NitaDetector : EntryDevice
{
    public ENoBadNet NoBadNet { get; set; }
}
