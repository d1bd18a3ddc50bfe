/*
 * Modes that decide what an LED shows, each with a localized Name and Description from ResManager.
 * Values run 0 to 15 without gaps but not in declaration order. The Any modes take 0 to 5, the
 * zone and device modes follow, and ValveState sits among them with the highest value, 15.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ELedMode
{
    /// <summary>
    /// Description is resolved like Name, through DisplayAttribute.GetDescription() and its own
    /// ResManager property. If that property is missing, the lookup throws instead of falling back
    /// to the key.
    /// </summary>
    [Display(Name = nameof(ResManager.StartAnyMode), Description = nameof(ResManager.StartAnyModeDescription), ResourceType = typeof(ResManager))]
    StartAny = 0,
    [Display(Name = nameof(ResManager.FireAnyMode), Description = nameof(ResManager.FireAnyModeDescription), ResourceType = typeof(ResManager))]
    FireAny = 1,
    [Display(Name = nameof(ResManager.BadAnyMode), Description = nameof(ResManager.BadAnyModeDescription), ResourceType = typeof(ResManager))]
    BadAny = 2,
    [Display(Name = nameof(ResManager.AutoOffAnyMode), Description = nameof(ResManager.AutoOffAnyModeDescription), ResourceType = typeof(ResManager))]
    AutoOffAny = 3,
    [Display(Name = nameof(ResManager.StopAnyMode), Description = nameof(ResManager.StopAnyModeDescription), ResourceType = typeof(ResManager))]
    StopAny = 4,    
    [Display(Name = nameof(ResManager.OpenedAnyMode), Description = nameof(ResManager.OpenedAnyModeDescription), ResourceType = typeof(ResManager))]
    OpenedAny = 5,
    [Display(Name = nameof(ResManager.FireZoneMode), Description = nameof(ResManager.FireZoneModeDescription), ResourceType = typeof(ResManager))]
    FireZone = 6,
    [Display(Name = nameof(ResManager.AlarmDeviceMode), Description = nameof(ResManager.AlarmDeviceModeDescription), ResourceType = typeof(ResManager))]
    AlarmDevice = 7,
    /// <summary>
    /// ValveState is declared after AlarmDevice but holds 15, so Enum.GetValues lists it last,
    /// after PowerDevice. StartZone and the members after it keep values 8 to 14.
    /// </summary>
    [Display(Name = nameof(ResManager.ValveStateMode), Description = nameof(ResManager.ValveStateDescription), ResourceType = typeof(ResManager))]
    ValveState = 15,
    [Display(Name = nameof(ResManager.StartZoneMode), Description = nameof(ResManager.StartZoneModeDescription), ResourceType = typeof(ResManager))]
    StartZone = 8,
    [Display(Name = nameof(ResManager.BlockZoneMode), Description = nameof(ResManager.BlockZoneModeDescription), ResourceType = typeof(ResManager))]
    BlockZone = 9,
    [Display(Name = nameof(ResManager.NotActiveDeviceGreenMode), Description = nameof(ResManager.NotActiveDeviceGreenModeDescription), ResourceType = typeof(ResManager))]
    NotActiveDeviceGreen =10,
    [Display(Name = nameof(ResManager.ActiveDeviceRedMode), Description = nameof(ResManager.ActiveDeviceRedModeDescription), ResourceType = typeof(ResManager))]
    ActiveDeviceRed = 11,
    [Display(Name = nameof(ResManager.BlockDeviceMode), Description = nameof(ResManager.BlockDeviceModeDescription), ResourceType = typeof(ResManager))]
    BlockDevice = 12,
    [Display(Name = nameof(ResManager.BadNetDeviceMode), Description = nameof(ResManager.BadNetDeviceModeDescription), ResourceType = typeof(ResManager))]
    BadNetDevice = 13,
    [Display(Name = nameof(ResManager.PowerDeviceMode), Description = nameof(ResManager.AlarmDeviceModeDescription), ResourceType = typeof(ResManager))]
    PowerDevice = 14
}
