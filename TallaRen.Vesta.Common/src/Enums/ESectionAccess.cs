/*
 * Section access levels Always, NeedKey and Blocked, numbered 0 to 2. Unlike in EKeyAccess,
 * NeedKey here is declared in value order.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ESectionAccess
{
    [Display(Name = nameof(ResManager.AlwaysSectionAccess), ResourceType = typeof(ResManager))]
    Always = 0,
    [Display(Name = nameof(ResManager.NeedKeySectionAccess), ResourceType = typeof(ResManager))]
    NeedKey = 1,
    [Display(Name = nameof(ResManager.BlockedSectionAccess), ResourceType = typeof(ResManager))]
    Blocked = 2
}
