/*
 * Yes/No choice with No as 0 and Yes as 1, opposite to EKeepMsg and EStopIfNoStart.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ENoBadNet
{
    [Display(Name = nameof(ResManager.No), ResourceType = typeof(ResManager))]
    No = 0,
    [Display(Name = nameof(ResManager.Yes), ResourceType = typeof(ResManager))]
    Yes = 1
}
