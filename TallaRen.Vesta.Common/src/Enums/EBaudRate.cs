/*
 * Members hold indexes 0–5, not rates: E9600 is 1, and the rate itself appears only as literal
 * Display text, with no resource lookup.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EBaudRate
{
    [Display(Name = "1200")]
    E1200 = 0,
    [Display(Name = "9600")]
    E9600 = 1,
    [Display(Name = "19200")]
    E19200 = 2,
    [Display(Name = "38400")]
    E38400 = 3,
    [Display(Name = "57600")]
    E57600 = 4,
    [Display(Name = "115200")]
    E115200 = 5
}
