using System;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// Codes "0", "1" and "2" map to access levels. A missing code reads as Nothing, which is written
    /// as null (no code); anything else throws on read.
    /// </summary>
    public static class EKeyAccessConverter
    {
        public static EKeyAccess GetAccessEnum(this string access)
        {
            return access switch
            {
                "0" => EKeyAccess.Available,
                "1" => EKeyAccess.NeedKey,
                "2" => EKeyAccess.Block,
                null => EKeyAccess.Nothing,
                _ => throw new ArgumentOutOfRangeException(nameof(access), access, null)
            };
        }

        public static string GetActionString(this EKeyAccess access)
        {
            return access switch
            {
                EKeyAccess.Available => "0",
                EKeyAccess.NeedKey => "1",
                EKeyAccess.Block => "2",
                _ => null
            };
        }
    }
}
