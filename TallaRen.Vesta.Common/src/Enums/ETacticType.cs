/*
 * Tactic kinds with Firefighter as 0 and Technological as 1. In ETypeEntry, Technological is 3, so
 * casting by value between the two enums does not match names.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ETacticType
{
    [Display(Name = nameof(ResManager.FirefighterTactic), ResourceType = typeof(ResManager))]
    Firefighter = 0,
    [Display(Name = nameof(ResManager.TechnologicalTactic), ResourceType = typeof(ResManager))]
    Technological = 1
}
