using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Yes is 0 and No is 1, the reverse of ENoBadNet.
/// </summary>
public enum EKeepMsg
{
    [Display(Name = nameof(GlobalCn.Yes), ResourceType = typeof(ResManager))]
    Yes = 0,
    [Display(Name = nameof(GlobalCn.No), ResourceType = typeof(ResManager))]
    No = 1
}
