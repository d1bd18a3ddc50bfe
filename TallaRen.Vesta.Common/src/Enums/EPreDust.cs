/*
 * Levels shown as the literal strings 80, 90 and 100 but stored as 0 to 2.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EPreDust
{
    [Display(Name = "80")]
    P80 = 0,
    [Display(Name = "90")]
    P90 = 1,
    [Display(Name = "100")]
    P100 = 2
}
