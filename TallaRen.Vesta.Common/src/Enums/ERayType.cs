/*
 * Ray scope choices. Zone and Partition use literal display strings, while GlobalPartition goes
 * through ResManager.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ERayType
{
    [Display(Name = "Зона")]
    Zone = 0,
    [Display(Name = "Раздел")]
    Partition = 1,
    [Display(Name = nameof(ResManager.GlobalPartition), ResourceType = typeof(ResManager))]
    GlobalPartition = 2
}
