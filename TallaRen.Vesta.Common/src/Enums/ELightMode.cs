/*
 * Light output modes Off, Permanent and Intermittent. Off shares the InitOff resource used by
 * EInitOn and EPower.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ELightMode
{
    [Display(Name = nameof(ResManager.InitOff), ResourceType = typeof(ResManager))]
    Off = 0,
    [Display(Name = nameof(ResManager.Permanent), ResourceType = typeof(ResManager))]
    Permanent = 1,
    [Display(Name = nameof(ResManager.Intermittent), ResourceType = typeof(ResManager))]
    Intermittent = 2
}
