namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>
/// Inputs. The mode of a flame detector travels in the XML as one number: threshold level in bits
/// 0-1, heating in bit 2, detector type in bits 3-4, performance in bit 5.
/// </summary>
public static class EntryHelper
{
    public static string CalcMode(IPFDevice device) =>
        ((int)device.ThresholdLevel | (device.IsHeating ? 1 << 2 : 0) | (int)device.FireDetectorType << 3 | (int)device.PerformanceMode << 5).ToString();

    /// <summary>The settings of a mode number; a missing or unreadable one gives the defaults.</summary>
    public static (EThresholdLevel thresholdLevel, bool isHeating, EFireDetectorType fireDetectorType, EPerformanceMode performanceMode)
        GetModeSettings(string? mode)
    {
        var value = int.TryParse(mode, out var number) ? number : 0;
        return ((EThresholdLevel)(value & 3), (value & 1 << 2) != 0, (EFireDetectorType)(value >> 3 & 3), (EPerformanceMode)(value >> 5 & 1));
    }

    /// <summary>An input that only confirms what the system did (a start done, a door open), not an alarm.</summary>
    public static bool IsEntryCheck(ETypeEntry? typeEntry, EEntryTypeSignal? signal) =>
        signal is EEntryTypeSignal.SuccessStart or EEntryTypeSignal.DoorOpen;
}
