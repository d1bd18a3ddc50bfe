using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Yes is 0 and is the default.
/// </summary>
public enum EStopIfNoStart
{
    [Display(Name = nameof(GlobalCn.Yes), ResourceType = typeof(ResManager))]
    Yes = 0,
    [Display(Name = nameof(GlobalCn.No), ResourceType = typeof(ResManager))]
    No = 1
}
