/*
 * Multiplies a raw value by 6.25 and floors it (3 → 18), but 15 gives 100.
 */
using System;

namespace TallaRen.Vesta.Common.Helpers;

public static class AnalogValueHelper
{
    public static int GetIPDLValue(int value)
    {
        return value != 15 ? Convert.ToInt32(Math.Floor(value * 6.25)) : 100;
    }
}
