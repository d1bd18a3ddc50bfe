using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// On is 0 and Off is 1, the reverse of EInitOn.
/// </summary>
public enum ERiseFire
{
    [Display(Name = nameof(GlobalCn.On), ResourceType = typeof(ResManager))]
    On = 0,
    [Display(Name = nameof(GlobalCn.InitOff), ResourceType = typeof(ResManager))]
    Off = 1
}
