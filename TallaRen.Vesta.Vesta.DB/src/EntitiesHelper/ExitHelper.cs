namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>
/// Outputs. The mode of a sounder travels in the XML as one number: tonality in bits 0-1, light
/// mode in bits 2-3.
/// </summary>
public static class ExitHelper
{
    public static string CalcMode(SirenDevice siren) => ((int)siren.Tonality | (int)siren.LightMode << 2).ToString();

    /// <summary>The settings of a mode number; a missing or unreadable one gives the defaults.</summary>
    public static (ETonality Tonality, ELightMode LightMode) GetModeSettings(string? onMode)
    {
        var value = int.TryParse(onMode, out var number) ? number : 0;
        return ((ETonality)(value & 3), (ELightMode)(value >> 2 & 3));
    }

    /// <summary>An output that reports a failure of the system rather than warning people.</summary>
    public static bool IsExitCheck(EExitTypeSignal signal) =>
        signal is EExitTypeSignal.OnFailure or EExitTypeSignal.OnFailureGeneral;
}
