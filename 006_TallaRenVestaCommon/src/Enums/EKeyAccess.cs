using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Available is 2 but is listed before NeedKey, which is 1. Display order and stored values are
/// independent.
/// </summary>
public enum EKeyAccess
{
    [Display(Name = nameof(GlobalCn.BlockAccess), ResourceType = typeof(ResManager))]
    Block = 0,
    [Display(Name = nameof(GlobalCn.AvailableAccess), ResourceType = typeof(ResManager))]
    Available = 2,
    [Display(Name = nameof(GlobalCn.NeedKeyAccess), ResourceType = typeof(ResManager))]
    NeedKey = 1
}
