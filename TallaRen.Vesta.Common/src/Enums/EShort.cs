/*
 * Three states None, Alarm and Ok, numbered 0 to 2. Their names come from resources called EShort,
 * Triggering and Norm.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EShort
{
    [Display(Name = nameof(ResManager.EShort), ResourceType = typeof(ResManager))]
    None = 0,
    [Display(Name = nameof(ResManager.Triggering), ResourceType = typeof(ResManager))]
    Alarm = 1,
    [Display(Name = nameof(ResManager.Norm), ResourceType = typeof(ResManager))]
    Ok = 2
}
