/*
 * Break states are labeled through ResManager keys; None, the default value 0, uses the EBreak
 * key, and Ok is 2.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EBreak
{
    [Display(Name = "EBreak", ResourceType = typeof(ResManager))]
    None = 0,

    [Display(Name = "Triggering", ResourceType = typeof(ResManager))]
    Alarm = 1,

    [Display(Name = "Norm", ResourceType = typeof(ResManager))]
    Ok = 2
}
