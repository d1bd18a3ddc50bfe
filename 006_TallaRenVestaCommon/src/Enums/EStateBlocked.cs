using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// On is 0, so the default is On.
/// </summary>
public enum EStateBlocked
{
    [Display(Name = nameof(GlobalCn.On), ResourceType = typeof(ResManager))]
    On = 0,
    [Display(Name = nameof(GlobalCn.Off), ResourceType = typeof(ResManager))]
    Off = 1
}
