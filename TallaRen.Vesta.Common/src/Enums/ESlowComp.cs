/*
 * Two speeds with Fast as 0 and Slow as 1, the reverse order of EPerformanceMode.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ESlowComp
{
    [Display(Name = nameof(ResManager.FastSlowComp), ResourceType = typeof(ResManager))]
    Fast = 0,
    [Display(Name = nameof(ResManager.SlowSlowComp), ResourceType = typeof(ResManager))]
    Slow = 1
}
