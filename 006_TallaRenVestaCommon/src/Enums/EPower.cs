using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Unchange is a third state beside Off and On.
/// </summary>
public enum EPower
{
    [Display(Name = nameof(GlobalCn.InitOff), ResourceType = typeof(ResManager))]
    Off = 0,
    [Display(Name = nameof(GlobalCn.On), ResourceType = typeof(ResManager))]
    On = 1,
    [Display(Name = nameof(GlobalCn.OnPowerUnchange), ResourceType = typeof(ResManager))]
    Unchange = 2
}
