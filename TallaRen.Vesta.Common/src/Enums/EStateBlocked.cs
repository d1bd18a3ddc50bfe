/*
 * Blocking state where On is 0 and Off is 1, named by the On and Off resources.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EStateBlocked
{
    [Display(Name = nameof(ResManager.On), ResourceType = typeof(ResManager))]
    On = 0,
    [Display(Name = nameof(ResManager.Off), ResourceType = typeof(ResManager))]
    Off = 1
}
