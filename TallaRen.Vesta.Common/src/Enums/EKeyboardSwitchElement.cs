/*
 * Kinds of element a keyboard switch can target, numbered 0 to 6.
 */
namespace TallaRen.Vesta.Common.Enums;

public enum EKeyboardSwitchElement
{
    None = 0,
    Entry = 1,
    Exit = 2,
    Device = 3,
    Ray = 4,
    Group = 5,
    Zone = 6
}
