/*
 * Entry kinds. The four with display names take 0 to 3, and the Configurator values use 5, 6, 9
 * and 13, so 4, 7, 8 and 10 to 12 have no member name.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ETypeEntry
{
    [Display(Name = nameof(ResManager.Firefighter), ResourceType = typeof(ResManager))]
    Firefighter = 0,
    [Display(Name = nameof(ResManager.Starting), ResourceType = typeof(ResManager))]
    Starting = 1,
    [Display(Name = nameof(ResManager.Defect), ResourceType = typeof(ResManager))]
    Defect = 2,
    [Display(Name = nameof(ResManager.Technological), ResourceType = typeof(ResManager))]
    Technological = 3,

    // Used by the Configurator.
    BDST = 5,
    Closing = 6,
    EntrySignal = 9,
    FireAlarm = 13
}
