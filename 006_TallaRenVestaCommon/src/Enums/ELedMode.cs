using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Each mode carries both a Name key and a Description key. Declaration order is not numeric order:
/// ValveState is 15 but is listed between AlarmDevice, which is 7, and StartZone, which is 8.
/// </summary>
public enum ELedMode
{
    [Display(Name = nameof(GlobalCn.StartAnyMode), Description = nameof(GlobalCn.StartAnyModeDescription), ResourceType = typeof(ResManager))]
    StartAny = 0,
    [Display(Name = nameof(GlobalCn.FireAnyMode), Description = nameof(GlobalCn.FireAnyModeDescription), ResourceType = typeof(ResManager))]
    FireAny = 1,
    [Display(Name = nameof(GlobalCn.BadAnyMode), Description = nameof(GlobalCn.BadAnyModeDescription), ResourceType = typeof(ResManager))]
    BadAny = 2,
    [Display(Name = nameof(GlobalCn.AutoOffAnyMode), Description = nameof(GlobalCn.AutoOffAnyModeDescription), ResourceType = typeof(ResManager))]
    AutoOffAny = 3,
    [Display(Name = nameof(GlobalCn.StopAnyMode), Description = nameof(GlobalCn.StopAnyModeDescription), ResourceType = typeof(ResManager))]
    StopAny = 4,    
    [Display(Name = nameof(GlobalCn.OpenedAnyMode), Description = nameof(GlobalCn.OpenedAnyModeDescription), ResourceType = typeof(ResManager))]
    OpenedAny = 5,
    [Display(Name = nameof(GlobalCn.FireZoneMode), Description = nameof(GlobalCn.FireZoneModeDescription), ResourceType = typeof(ResManager))]
    FireZone = 6,
    [Display(Name = nameof(GlobalCn.AlarmDeviceMode), Description = nameof(GlobalCn.AlarmDeviceModeDescription), ResourceType = typeof(ResManager))]
    AlarmDevice = 7,
    /// <summary>
    /// Its Description key is ValveStateDescription, which does not follow the ModeDescription
    /// pattern used by the other members.
    /// </summary>
    [Display(Name = nameof(GlobalCn.ValveStateMode), Description = nameof(GlobalCn.ValveStateDescription), ResourceType = typeof(ResManager))]
    ValveState = 15,
    [Display(Name = nameof(GlobalCn.StartZoneMode), Description = nameof(GlobalCn.StartZoneModeDescription), ResourceType = typeof(ResManager))]
    StartZone = 8,
    [Display(Name = nameof(GlobalCn.BlockZoneMode), Description = nameof(GlobalCn.BlockZoneModeDescription), ResourceType = typeof(ResManager))]
    BlockZone = 9,
    /// <summary>
    /// Values 6 to 14 target a single zone or device, while 0 to 5 are the "Any" variants.
    /// </summary>
    [Display(Name = nameof(GlobalCn.NotActiveDeviceGreenMode), Description = nameof(GlobalCn.NotActiveDeviceGreenModeDescription), ResourceType = typeof(ResManager))]
    NotActiveDeviceGreen =10,
    [Display(Name = nameof(GlobalCn.ActiveDeviceRedMode), Description = nameof(GlobalCn.ActiveDeviceRedModeDescription), ResourceType = typeof(ResManager))]
    ActiveDeviceRed = 11,
    [Display(Name = nameof(GlobalCn.BlockDeviceMode), Description = nameof(GlobalCn.BlockDeviceModeDescription), ResourceType = typeof(ResManager))]
    BlockDevice = 12,
    [Display(Name = nameof(GlobalCn.BadNetDeviceMode), Description = nameof(GlobalCn.BadNetDeviceModeDescription), ResourceType = typeof(ResManager))]
    BadNetDevice = 13,
    [Display(Name = nameof(GlobalCn.PowerDeviceMode), Description = nameof(GlobalCn.AlarmDeviceModeDescription), ResourceType = typeof(ResManager))]
    PowerDevice = 14
}
