/*
 * Yes/No choice with Yes as 0 and No as 1, the reverse of ENoBadNet.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EKeepMsg
{
    [Display(Name = nameof(ResManager.Yes), ResourceType = typeof(ResManager))]
    Yes = 0,
    [Display(Name = nameof(ResManager.No), ResourceType = typeof(ResManager))]
    No = 1
}
