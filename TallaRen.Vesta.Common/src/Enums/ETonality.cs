/*
 * Four patterns that combine permanent or intermittent with tone 1 or 2. Bit 0 of the value marks
 * intermittent and bit 1 marks tone 2, so IntermittentTon2 is 3.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ETonality
{
    [Display(Name = nameof(ResManager.PermanentTon1), ResourceType = typeof(ResManager))]
    PermanentTon1 = 0,
    [Display(Name = nameof(ResManager.IntermittentTon1), ResourceType = typeof(ResManager))]
    IntermittentTon1 = 1,
    [Display(Name = nameof(ResManager.PermanentTon2), ResourceType = typeof(ResManager))]
    PermanentTon2 = 2,
    [Display(Name = nameof(ResManager.IntermittentTon2), ResourceType = typeof(ResManager))]
    IntermittentTon2 = 3
}
