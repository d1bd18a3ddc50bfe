using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Off uses the InitOff resource key, the same key EInitOn and EPower use.
/// </summary>
public enum ELightMode
{
    [Display(Name = nameof(GlobalCn.InitOff), ResourceType = typeof(ResManager))]
    Off = 0,
    [Display(Name = nameof(GlobalCn.Permanent), ResourceType = typeof(ResManager))]
    Permanent = 1,
    [Display(Name = nameof(GlobalCn.Intermittent), ResourceType = typeof(ResManager))]
    Intermittent = 2
}
