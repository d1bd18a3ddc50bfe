/*
 * Power supply modes whose names read One, Three and Four but whose values are 0, 1 and 2, so a
 * value is not the number its name spells. Descriptions come from the matching AddressPS
 * resources.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EPowerSupplyMode
{
    [Display(Name = nameof(ResManager.One), Description = nameof(ResManager.OneAddressPS), ResourceType = typeof(ResManager))]
    One = 0,

    [Display(Name = nameof(ResManager.Three), Description = nameof(ResManager.ThreeAddressPS), ResourceType = typeof(ResManager))]
    Three = 1,

    [Display(Name = nameof(ResManager.Four), Description = nameof(ResManager.FourAddressPS), ResourceType = typeof(ResManager))]
    Four = 2
}
