/*
 * Three levels Min, Medium and Max, numbered upward from 0 to 2, the opposite direction to
 * EThresholdLevel.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ESmokeDay
{
    [Display(Name = nameof(ResManager.SmokeDayMin), ResourceType = typeof(ResManager))]
    Min = 0,
    [Display(Name = nameof(ResManager.SmokeDayMedium), ResourceType = typeof(ResManager))]
    Medium = 1,
    [Display(Name = nameof(ResManager.SmokeDayMax), ResourceType = typeof(ResManager))]
    Max = 2
}
