/*
 * Detection speed with Slow as 0 and Fast as 1, named by the SlowDetection and FastDetection
 * resources.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EPerformanceMode
{
    [Display(Name = nameof(ResManager.SlowDetection), ResourceType = typeof(ResManager))]
    Slow = 0,
    [Display(Name = nameof(ResManager.FastDetection), ResourceType = typeof(ResManager))]
    Fast = 1
}
