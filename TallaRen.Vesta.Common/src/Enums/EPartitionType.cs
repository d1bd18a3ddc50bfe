/*
 * Partition scope with Local as 0 and Global as 1. The GlobalPartition resource is shared with
 * ERayType.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EPartitionType
{
    [Display(Name = nameof(ResManager.LocalPartition), ResourceType = typeof(ResManager))]
    Local = 0,
    [Display(Name = nameof(ResManager.GlobalPartition), ResourceType = typeof(ResManager))]
    Global = 1
}
