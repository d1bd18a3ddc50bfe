/*
 * Only A, B and C carry Display attributes, so a Display lookup on And through Inactive (values
 * 3–6) finds none.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EAlgorithm
{
    [Display(Name = "AlgorithmA", ResourceType = typeof(ResManager))]
    A = 0,

    [Display(Name = "AlgorithmB", ResourceType = typeof(ResManager))]
    B = 1,

    [Display(Name = "AlgorithmC", ResourceType = typeof(ResManager))]
    C = 2,

    // Used by the Configurator.
    And = 3,
    Ev1 = 4,
    Ev3 = 5,
    Inactive = 6
}
