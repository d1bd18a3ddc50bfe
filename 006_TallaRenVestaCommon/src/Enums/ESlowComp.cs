using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Fast is 0 and is therefore the default.
/// </summary>
public enum ESlowComp
{
    [Display(Name = nameof(GlobalCn.FastSlowComp), ResourceType = typeof(ResManager))]
    Fast = 0,
    [Display(Name = nameof(GlobalCn.SlowSlowComp), ResourceType = typeof(ResManager))]
    Slow = 1
}
