/*
 * Sensitivity levels declared from highest to lowest, with values running Max as 3 down to Min as
 * 0. Enum.GetValues therefore lists them Min first.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ESensitivity
{
    [Display(Name = nameof(ResManager.MaxSensitivity), ResourceType = typeof(ResManager))]
    Max = 3,
    [Display(Name = nameof(ResManager.MiddleMaxSensitivity), ResourceType = typeof(ResManager))]
    MiddleMax = 2,
    [Display(Name = nameof(ResManager.MiddleMinSensitivity), ResourceType = typeof(ResManager))]
    MiddleMin = 1,
    [Display(Name = nameof(ResManager.MinSensitivity), ResourceType = typeof(ResManager))]
    Min = 0
}
