/*
 * Key access levels. Nothing, value 3, has no display name.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EKeyAccess
{
    [Display(Name = nameof(ResManager.BlockAccess), ResourceType = typeof(ResManager))]
    Block = 0,
    /// <summary>
    /// Available is declared before NeedKey but holds 2, so listings sorted by value put NeedKey
    /// second.
    /// </summary>
    [Display(Name = nameof(ResManager.AvailableAccess), ResourceType = typeof(ResManager))]
    Available = 2,
    [Display(Name = nameof(ResManager.NeedKeyAccess), ResourceType = typeof(ResManager))]
    NeedKey = 1,

    // Used by the Configurator.
    Nothing = 3
}
