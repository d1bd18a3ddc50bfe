/*
 * Parity settings None, Odd and Even, numbered 0 to 2.
 */
namespace TallaRen.Vesta.Common.Enums;

public enum EParity
{
    None = 0,
    Odd = 1,
    Even = 2
}
