/*
 * Two global tactic modes, Flag and Link, each named by the ResManager resource of the same name.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EGlobalTactic
{
    [Display(Name = nameof(ResManager.Flag), ResourceType = typeof(ResManager))]
    Flag = 0,
    [Display(Name = nameof(ResManager.Link), ResourceType = typeof(ResManager))]
    Link = 1
}
