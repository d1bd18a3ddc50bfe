using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Values descend from Max (3) to Min (0), so a larger number means higher sensitivity.
/// </summary>
public enum ESensitivity
{
    [Display(Name = nameof(GlobalCn.MaxSensitivity), ResourceType = typeof(ResManager))]
    Max = 3,
    [Display(Name = nameof(GlobalCn.MiddleMaxSensitivity), ResourceType = typeof(ResManager))]
    MiddleMax = 2,
    [Display(Name = nameof(GlobalCn.MiddleMinSensitivity), ResourceType = typeof(ResManager))]
    MiddleMin = 1,
    [Display(Name = nameof(GlobalCn.MinSensitivity), ResourceType = typeof(ResManager))]
    Min = 0
}
