using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Values run from 0 to 13 with no gaps.
/// </summary>
public enum EKeyAction
{
    [Display(Name = nameof(GlobalCn.ResetZoneAllAction), ResourceType = typeof(ResManager))]
    ResetZoneAll = 0,
    [Display(Name = nameof(GlobalCn.ResetZoneAction), ResourceType = typeof(ResManager))]
    ResetZone = 1,
    [Display(Name = nameof(GlobalCn.StartZoneNowAction), ResourceType = typeof(ResManager))]
    StartZoneNow = 2,
    [Display(Name = nameof(GlobalCn.StartZoneDelayAction), ResourceType = typeof(ResManager))]
    StartZoneDelay = 3,
    [Display(Name = nameof(GlobalCn.BlockZoneOnAction), ResourceType = typeof(ResManager))]
    BlockZoneOn = 4,
    [Display(Name = nameof(GlobalCn.BlockZoneOffAction), ResourceType = typeof(ResManager))]
    BlockZoneOff = 5,
    [Display(Name = nameof(GlobalCn.BlockZoneSwitchAction), ResourceType = typeof(ResManager))]
    BlockZoneSwitch = 6,
    [Display(Name = nameof(GlobalCn.BlockDeviceOnAction), ResourceType = typeof(ResManager))]
    BlockDeviceOn = 7,
    [Display(Name = nameof(GlobalCn.BlockDeviceOffAction), ResourceType = typeof(ResManager))]
    BlockDeviceOff = 8,
    [Display(Name = nameof(GlobalCn.BlockDeviceSwitchAction), ResourceType = typeof(ResManager))]
    BlockDeviceSwitch = 9,
    [Display(Name = nameof(GlobalCn.ZoneAutoOnAction), ResourceType = typeof(ResManager))]
    ZoneAutoOn = 10,
    [Display(Name = nameof(GlobalCn.ZoneAutoOffAction), ResourceType = typeof(ResManager))]
    ZoneAutoOff = 11,
    [Display(Name = nameof(GlobalCn.ZoneAutoSwitchAction), ResourceType = typeof(ResManager))]
    ZoneAutoSwitch = 12,
    [Display(Name = nameof(GlobalCn.StopSoundAction), ResourceType = typeof(ResManager))]
    StopSound = 13
}
