/*
 * Converts light modes to and from integer codes that are fixed bit patterns: 0, 16 and 32.
 * Reading needs an exact match, so a value with any other bit set, such as 17, throws
 * ArgumentOutOfRangeException instead of being masked. Writing a value without a case also throws.
 */
using System;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class ELightModeConverter
    {
        private const int PermanentBit = 0b00000000;
        private const int IntermittentBit = 0b00010000;
        private const int OffBit = 0b00100000;

        public static ELightMode GetLightModeEnum(int value)
        {
            return value switch
            {
                PermanentBit => ELightMode.Permanent,
                IntermittentBit => ELightMode.Intermittent,
                OffBit => ELightMode.Off,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        public static int GetLightModeInt(ELightMode lightMode)
        {
            return lightMode switch
            {
                ELightMode.Permanent => PermanentBit,
                ELightMode.Intermittent => IntermittentBit,
                ELightMode.Off => OffBit,
                _ => throw new ArgumentOutOfRangeException(nameof(lightMode), lightMode, null)
            };
        }
    }
}
