using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Settings of the whole configuration; every device points at them.</summary>
public class GeneralSetting
{
    public Guid ElementGuid { get; set; }

    /// <summary>Digits of the configuration password.</summary>
    public string? PasswordConfig { get; set; }

    public EVisibleCategory EntryCategory { get; set; }
    public EVisibleCategory ExitCategory { get; set; }

    // What makes up the text loaded into each kind of device, in order.
    public List<ETextForLoading> TextSettingPanel { get; set; } = new();
    public List<ETextForLoading> TextSettingIC { get; set; } = new();
    public List<ETextForLoading> TextSettingDetector { get; set; } = new();
    public List<ETextForLoading> TextSettingEntry { get; set; } = new();
    public List<ETextForLoading> TextSettingExit { get; set; } = new();
    public List<ETextForLoading> TextSettingSiren { get; set; } = new();
    public List<ETextForLoading> TextSettingStartModule { get; set; } = new();
    public List<ETextForLoading> TextSettingPowerSupply { get; set; } = new();

    [JsonIgnore]
    public List<Device> Devices { get; set; } = new();
}
