using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// No is 0, so the default means no.
/// </summary>
public enum ENoBadNet
{
    [Display(Name = nameof(GlobalCn.No), ResourceType = typeof(ResManager))]
    No = 0,
    [Display(Name = nameof(GlobalCn.Yes), ResourceType = typeof(ResManager))]
    Yes = 1
}
