/*
 * Text orientation choices, of which only Center and Left have localized display names.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EOrientation
{
    [Display(Name = nameof(ResManager.CenterOrientation), ResourceType = typeof(ResManager))]
    Center = 0,
    [Display(Name = nameof(ResManager.LeftOrientation), ResourceType = typeof(ResManager))]
    Left = 1,

    // Used by the Configurator.
    Centered = 2,
    /// <summary>
    /// Centered and LeftAligned are distinct values, 2 and 3, not aliases of Center and Left.
    /// </summary>
    LeftAligned = 3
}
