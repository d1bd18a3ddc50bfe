/*
 * States Ok, Atten and Alarm, numbered 0 to 2, named by the Norm, AttenFire1 and AlarmFire2
 * resources.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EStateWhileReask
{
    [Display(Name = nameof(ResManager.Norm), ResourceType = typeof(ResManager))]
    Ok = 0,
    [Display(Name = nameof(ResManager.AttenFire1), ResourceType = typeof(ResManager))]
    Atten = 1,
    [Display(Name = nameof(ResManager.AlarmFire2), ResourceType = typeof(ResManager))]
    Alarm = 2
}
