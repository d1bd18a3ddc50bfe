/*
 * Threshold levels numbered downward, Max as 0 and Min as 2, so a larger value means the Min end.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EThresholdLevel
{
    [Display(Name = nameof(ResManager.MaxThresholdLevel), ResourceType = typeof(ResManager))]
    Max = 0,
    [Display(Name = nameof(ResManager.MeanThresholdLevel), ResourceType = typeof(ResManager))]
    Mean = 1,
    [Display(Name = nameof(ResManager.MinThresholdLevel), ResourceType = typeof(ResManager))]
    Min = 2
}
