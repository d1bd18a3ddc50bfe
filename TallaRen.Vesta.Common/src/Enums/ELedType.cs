/*
 * Kinds of LED, numbered 0 to 15 in declaration order. Values 0 to 8 take localized names from
 * Led-prefixed ResManager resources, while the Configurator values 9 to 15 carry no Display
 * attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ELedType
{
    [Display(Name = nameof(ResManager.LedFire), ResourceType = typeof(ResManager))]
    Fire = 0,
    [Display(Name = nameof(ResManager.LedFail), ResourceType = typeof(ResManager))]
    Fail = 1,
    [Display(Name = nameof(ResManager.LedStart), ResourceType = typeof(ResManager))]
    Start = 2,
    [Display(Name = nameof(ResManager.LedAutoOff), ResourceType = typeof(ResManager))]
    AutoOff = 3,
    [Display(Name = nameof(ResManager.LedBlock), ResourceType = typeof(ResManager))]
    Block = 4,
    /// <summary>
    /// LineFail1 and LineFail2 are separate values, 5 and 6, each with its own resource.
    /// </summary>
    [Display(Name = nameof(ResManager.LedLineFail1), ResourceType = typeof(ResManager))]
    LineFail1 = 5,
    [Display(Name = nameof(ResManager.LedLineFail2), ResourceType = typeof(ResManager))]
    LineFail2 = 6,
    [Display(Name = nameof(ResManager.LedPowerAll), ResourceType = typeof(ResManager))]
    PowerAll = 7,
    [Display(Name = nameof(ResManager.LedPowerOwnFail), ResourceType = typeof(ResManager))]
    PowerOwnFail = 8,

    // Used by the Configurator.
    Alarm = 9,
    Attention = 10,
    ButtonGreen = 11,
    ButtonRed = 12,
    Issue = 13,
    KeyboardConnect = 14,
    Power = 15
}
