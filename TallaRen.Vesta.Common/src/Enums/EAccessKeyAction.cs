/*
 * Lists the actions that can be bound to an access key. Each action is paired through a Display
 * attribute with a resource key on ResManager, so DisplayAttribute.GetName returns the localized
 * label rather than the raw key. Every number is set explicitly, so it is the integer behind a
 * member, not its position in the list, that a stored or compared value matches.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EAccessKeyAction
{
    [Display(Name = "NoneAccessKeyAction", ResourceType = typeof(ResManager))]
    None = 0,
    [Display(Name = "ResetZoneAllKeyAction", ResourceType = typeof(ResManager))]
    ResetZoneAll = 1,
    [Display(Name = "ResetZoneKeyAction", ResourceType = typeof(ResManager))]
    ResetZone = 2,
    [Display(Name = "StartZoneNowKeyAction", ResourceType = typeof(ResManager))]
    StartZoneNow = 3,
    [Display(Name = "StartZoneDelayKeyAction", ResourceType = typeof(ResManager))]
    StartZoneDelay = 4,
    [Display(Name = "BlockZoneOnKeyAction", ResourceType = typeof(ResManager))]
    BlockZoneOn = 5,
    [Display(Name = "BlockZoneOffKeyAction", ResourceType = typeof(ResManager))]
    BlockZoneOff = 6,
    [Display(Name = "BlockZoneSwitchKeyAction", ResourceType = typeof(ResManager))]
    BlockZoneSwitch = 7,
    [Display(Name = "BlockDeviceOnKeyAction", ResourceType = typeof(ResManager))]
    BlockDeviceOn = 8,
    [Display(Name = "BlockDeviceOffKeyAction", ResourceType = typeof(ResManager))]
    BlockDeviceOff = 9,
    [Display(Name = "BlockDeviceSwitchKeyAction", ResourceType = typeof(ResManager))]
    BlockDeviceSwitch = 10,
    [Display(Name = "ZoneAutoOnKeyAction", ResourceType = typeof(ResManager))]
    ZoneAutoOn = 11,
    [Display(Name = "ZoneAutoOffKeyAction", ResourceType = typeof(ResManager))]
    ZoneAutoOff = 12,
    [Display(Name = "ZoneAutoSwitchKeyAction", ResourceType = typeof(ResManager))]
    ZoneAutoSwitch = 13,
    [Display(Name = "StopSoundKeyAction", ResourceType = typeof(ResManager))]
    StopSound = 14,
    /// <summary>
    /// AccessPassword2 is 16 and AccessPassword3 is 17, and no member takes 15. Casting 15 to this
    /// enum therefore gives a value that matches no named member, and Enum.IsDefined returns false
    /// for it.
    /// </summary>
    [Display(Name = "AccessPassword2KeyAction", ResourceType = typeof(ResManager))]
    AccessPassword2 = 16,
    [Display(Name = "AccessPassword3KeyAction", ResourceType = typeof(ResManager))]
    AccessPassword3 = 17
}
