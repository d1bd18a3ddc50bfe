/*
 * Visibility filter categories All, Time, Disabled and State, numbered 0 to 3. Disabled takes the
 * DisableControl resource, not one ending in Category.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EVisibleCategory
{
    [Display(Name = nameof(ResManager.AllCategory), ResourceType = typeof(ResManager))]
    All = 0,
    [Display(Name = nameof(ResManager.TimeCategory), ResourceType = typeof(ResManager))]
    Time = 1,
    [Display(Name = nameof(ResManager.DisableControl), ResourceType = typeof(ResManager))]
    Disabled = 2,
    [Display(Name = nameof(ResManager.StateCategory), ResourceType = typeof(ResManager))]
    State = 3
}
