/*
 * Alarm states are labeled through ResManager resource keys that differ from the member names:
 * None shows the Triggering label.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EAlarm
{
    [Display(Name = "Triggering", ResourceType = typeof(ResManager))]
    None = 0,

    [Display(Name = "DoubleTriggering", ResourceType = typeof(ResManager))]
    Fire2 = 1,

    [Display(Name = "Fault", ResourceType = typeof(ResManager))]
    Bad = 2
}
