/*
 * Three output states whose display names are fixed literal strings rather than resource lookups.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EExitMode
{
    [Display(Name = "Выключено")]
    Off = 0,
    [Display(Name = "Включено")]
    On = 1,
    [Display(Name = "Мигает")]
    Blink = 2
}
