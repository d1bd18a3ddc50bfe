/*
 * Converts serial parity text "none", "even" and "odd" to EParity and back. Reading turns unknown
 * or null text into None. Writing throws ArgumentOutOfRangeException for a value without a case.
 */
using System;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EParityConverter
    {
        public static EParity GetBaudRateEnum(string bautRate)
        {
            return bautRate switch
            {
                "none" => EParity.None,
                "even" => EParity.Even,
                "odd" => EParity.Odd,
                _ => EParity.None
            };
        }

        public static string GetBaudRateString(EParity baudRate)
        {
            return baudRate switch
            {
                EParity.None => "none",
                EParity.Odd => "odd",
                EParity.Even => "even",
                _ => throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, null)
            };
        }
    }
}
