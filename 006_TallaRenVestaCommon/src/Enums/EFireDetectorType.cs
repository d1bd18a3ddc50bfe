using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// The names refer to detector channels: both UV and IR, either one, UV only, or IR only.
/// </summary>
public enum EFireDetectorType
{
    [Display(Name = nameof(GlobalCn.UVandIR), ResourceType = typeof(ResManager))]
    UVandIR = 0,
    [Display(Name = nameof(GlobalCn.UVorIR), ResourceType = typeof(ResManager))]
    UVorIR = 1,
    [Display(Name = nameof(GlobalCn.UV), ResourceType = typeof(ResManager))]
    UV = 2,
    [Display(Name = nameof(GlobalCn.IR), ResourceType = typeof(ResManager))]
    IR = 3
}
