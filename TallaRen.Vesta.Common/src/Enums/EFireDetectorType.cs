/*
 * Detector channel choices UVandIR, UVorIR, UV and IR, numbered 0 to 3, each shown through the
 * ResManager resource of the same name.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EFireDetectorType
{
    [Display(Name = nameof(ResManager.UVandIR), ResourceType = typeof(ResManager))]
    UVandIR = 0,
    [Display(Name = nameof(ResManager.UVorIR), ResourceType = typeof(ResManager))]
    UVorIR = 1,
    [Display(Name = nameof(ResManager.UV), ResourceType = typeof(ResManager))]
    UV = 2,
    [Display(Name = nameof(ResManager.IR), ResourceType = typeof(ResManager))]
    IR = 3
}
