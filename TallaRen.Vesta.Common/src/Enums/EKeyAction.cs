/*
 * Actions a key can trigger, numbered 0 to 13 in declaration order, each with a localized name.
 * They run as the reset actions, then immediate and delayed zone start, then on/off/switch triples
 * for zone blocking, device blocking and zone auto mode, and finally sound stop.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EKeyAction
{
    [Display(Name = nameof(ResManager.ResetZoneAllAction), ResourceType = typeof(ResManager))]
    ResetZoneAll = 0,
    [Display(Name = nameof(ResManager.ResetZoneAction), ResourceType = typeof(ResManager))]
    ResetZone = 1,
    [Display(Name = nameof(ResManager.StartZoneNowAction), ResourceType = typeof(ResManager))]
    StartZoneNow = 2,
    [Display(Name = nameof(ResManager.StartZoneDelayAction), ResourceType = typeof(ResManager))]
    StartZoneDelay = 3,
    /// <summary>
    /// Each triple keeps the On, Off, Switch order, so Off is On plus one and Switch is On plus
    /// two. For BlockZone that gives 4, 5 and 6.
    /// </summary>
    [Display(Name = nameof(ResManager.BlockZoneOnAction), ResourceType = typeof(ResManager))]
    BlockZoneOn = 4,
    [Display(Name = nameof(ResManager.BlockZoneOffAction), ResourceType = typeof(ResManager))]
    BlockZoneOff = 5,
    [Display(Name = nameof(ResManager.BlockZoneSwitchAction), ResourceType = typeof(ResManager))]
    BlockZoneSwitch = 6,
    [Display(Name = nameof(ResManager.BlockDeviceOnAction), ResourceType = typeof(ResManager))]
    BlockDeviceOn = 7,
    [Display(Name = nameof(ResManager.BlockDeviceOffAction), ResourceType = typeof(ResManager))]
    BlockDeviceOff = 8,
    [Display(Name = nameof(ResManager.BlockDeviceSwitchAction), ResourceType = typeof(ResManager))]
    BlockDeviceSwitch = 9,
    [Display(Name = nameof(ResManager.ZoneAutoOnAction), ResourceType = typeof(ResManager))]
    ZoneAutoOn = 10,
    [Display(Name = nameof(ResManager.ZoneAutoOffAction), ResourceType = typeof(ResManager))]
    ZoneAutoOff = 11,
    [Display(Name = nameof(ResManager.ZoneAutoSwitchAction), ResourceType = typeof(ResManager))]
    ZoneAutoSwitch = 12,
    [Display(Name = nameof(ResManager.StopSoundAction), ResourceType = typeof(ResManager))]
    StopSound = 13
}
