using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// None is 0, so default(EFailType) means no failure type is set.
/// </summary>
public enum EFailType
{
    [Display(Name = nameof(GlobalCn.NoneFailType), ResourceType = typeof(ResManager))]
    None = 0,
    [Display(Name = nameof(GlobalCn.UseSystemNoneFailType), ResourceType = typeof(ResManager))]
    UseSystem = 1,
    [Display(Name = nameof(GlobalCn.UseLocalElementNoneFailType), ResourceType = typeof(ResManager))]
    UseLocalElement = 2
}
