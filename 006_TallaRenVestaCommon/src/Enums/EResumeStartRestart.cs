using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// The member names contain a Cyrillic 'С', which must be typed the same way when referenced.
/// </summary>
public enum EResumeStartRestart
{
    [Display(Name = nameof(ResManager.NoneResumeStartRestart), ResourceType = typeof(ResManager))]
    None = 0,
    [Display(Name = nameof(ResManager.ContinueСounting), ResourceType = typeof(ResManager))]
    ContinueСounting = 1,
    [Display(Name = nameof(ResManager.ResetСounting), ResourceType = typeof(ResManager))]
    ResetСounting = 2
}
