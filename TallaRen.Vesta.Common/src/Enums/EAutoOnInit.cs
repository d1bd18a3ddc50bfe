/*
 * On is 0 and Off is 1, so default(EAutoOnInit) is On.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EAutoOnInit
{
    [Display(Name = "OnAutoOnInit", ResourceType = typeof(ResManager))]
    On = 0,

    [Display(Name = "OffAutoOnInit", ResourceType = typeof(ResManager))]
    Off = 1
}
