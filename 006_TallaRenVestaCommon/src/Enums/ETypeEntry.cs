using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Firefighter is 0 and is the default entry type.
/// </summary>
public enum ETypeEntry
{
    [Display(Name = nameof(GlobalCn.Firefighter), ResourceType = typeof(ResManager))]
    Firefighter = 0,
    [Display(Name = nameof(GlobalCn.Starting), ResourceType = typeof(ResManager))]
    Starting = 1,
    [Display(Name = nameof(GlobalCn.Defect), ResourceType = typeof(ResManager))]
    Defect = 2,
    [Display(Name = nameof(GlobalCn.Technological), ResourceType = typeof(ResManager))]
    Technological = 3
}
