using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Off uses the InitOff resource key, not Off.
/// </summary>
public enum EInitOn
{
    [Display(Name = nameof(GlobalCn.InitOff), ResourceType = typeof(ResManager))]
    Off = 0,
    [Display(Name = nameof(GlobalCn.On), ResourceType = typeof(ResManager))]
    On = 1
}
