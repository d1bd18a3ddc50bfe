/*
 * Initial on/off state, where Off borrows the InitOff resource and On uses the On resource.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EInitOn
{
    [Display(Name = nameof(ResManager.InitOff), ResourceType = typeof(ResManager))]
    Off = 0,
    [Display(Name = nameof(ResManager.On), ResourceType = typeof(ResManager))]
    On = 1
}
