/*
 * Zone exit kinds with localized names for 0 to 3. APT uses the ZoneStarting resource and ON_OFF
 * uses the ZoneOff resource.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EZoneExitType
{
    [Display(Name = nameof(ResManager.ZoneStarting), ResourceType = typeof(ResManager))]
    APT = 0,
    [Display(Name = nameof(ResManager.ZoneOff), ResourceType = typeof(ResManager))]
    ON_OFF = 1,
    [Display(Name = nameof(ResManager.ZoneStartingTrimmed), ResourceType = typeof(ResManager))]
    Trimmed = 2,
    [Display(Name = nameof(ResManager.ZoneNotification), ResourceType = typeof(ResManager))]
    Notification =3,

    // Used by the Configurator.
    Common = 4,
    /// <summary>
    /// GuardZoneReadiness is 9, which leaves 5 to 8 without a member.
    /// </summary>
    GuardZoneReadiness = 9
}
