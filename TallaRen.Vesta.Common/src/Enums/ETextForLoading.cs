/*
 * Field choices Address through Notation, numbered 0 to 6, with None as 7, all shown by literal
 * display strings. Because None is not 0, the default value is Address.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum ETextForLoading
{
    [Display(Name = "Адрес")]
    Address = 0,
    [Display(Name = "Тип")]
    Type = 1,
    [Display(Name = "Этаж")]
    Floor = 2,
    [Display(Name = "Номер помещения")]
    NumberRoom = 3,
    [Display(Name = "Название помещения")]
    NameRoom = 4,
    [Display(Name = "Описание")]
    Description = 5,
    [Display(Name = "Примечание")]
    Notation = 6,
    [Display(Name = "Нет")]
    None = 7
}
