/*
 * Power state choices Off, On and Unchange. Unchange, value 2, takes its name from the
 * OnPowerUnchange resource.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EPower
{
    [Display(Name = nameof(ResManager.InitOff), ResourceType = typeof(ResManager))]
    Off = 0,
    [Display(Name = nameof(ResManager.On), ResourceType = typeof(ResManager))]
    On = 1,
    [Display(Name = nameof(ResManager.OnPowerUnchange), ResourceType = typeof(ResManager))]
    Unchange = 2
}
