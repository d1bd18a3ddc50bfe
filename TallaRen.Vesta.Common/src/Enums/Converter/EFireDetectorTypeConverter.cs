/*
 * Maps the fire detector type codes 0, 2, 4 and 6 to EFireDetectorType and back. Both directions
 * are strict: any other integer, such as 1 or 3, and any value without a case throw
 * ArgumentOutOfRangeException. Callers must check that a raw code is one of the four before
 * converting it.
 */
using System;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EFireDetectorTypeConverter
    {
        public static EFireDetectorType GetFireDetectorTypeEnum(int value)
        {
            return value switch
            {
                0 => EFireDetectorType.UVandIR,
                2 => EFireDetectorType.UVorIR,
                4 => EFireDetectorType.UV,
                6 => EFireDetectorType.IR,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        public static int GetFireDetectorTypeInt(EFireDetectorType fireDetectorType)
        {
            return fireDetectorType switch
            {
                EFireDetectorType.UVandIR => 0,
                EFireDetectorType.UVorIR => 2,
                EFireDetectorType.UV => 4,
                EFireDetectorType.IR => 6,
                _ => throw new ArgumentOutOfRangeException(nameof(fireDetectorType), fireDetectorType, null),
            };
        }
    }
}
