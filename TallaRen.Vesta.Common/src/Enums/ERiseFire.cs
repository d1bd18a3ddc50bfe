/*
 * On/off switch where On is 0 and Off is 1, the reverse of EInitOn and EPower.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ERiseFire
{
    [Display(Name = nameof(ResManager.On), ResourceType = typeof(ResManager))]
    On = 0,
    [Display(Name = nameof(ResManager.InitOff), ResourceType = typeof(ResManager))]
    Off = 1
}
