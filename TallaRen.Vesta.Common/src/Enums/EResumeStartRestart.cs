/*
 * Choices None, ContinueCounting and ResetCounting, numbered 0 to 2, each with a localized name.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EResumeStartRestart
{
    [Display(Name = nameof(ResManager.NoneResumeStartRestart), ResourceType = typeof(ResManager))]
    None = 0,
    [Display(Name = nameof(ResManager.ContinueCounting), ResourceType = typeof(ResManager))]
    ContinueCounting = 1,
    [Display(Name = nameof(ResManager.ResetCounting), ResourceType = typeof(ResManager))]
    ResetCounting = 2
}
