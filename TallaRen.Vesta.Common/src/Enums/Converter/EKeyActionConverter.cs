/*
 * Translates key action codes from device configuration text to a nullable EKeyAction and back,
 * with null standing for no recognised action in both directions. Both switches list the same
 * eleven code pairs, so a known code that is read and then written comes back unchanged. A code
 * added to one switch must be added to the other to keep that round trip.
 */
namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// There are no password codes here: "access2" and "access3", which EAccessKeyActionConverter
    /// accepts, read here as null.
    /// </summary>
    public static class EKeyActionConverter
    {
        /// <summary>
        /// Returns null for unknown or null codes, unlike EAccessKeyActionConverter, which returns
        /// None.
        /// </summary>
        public static EKeyAction? GetActionEnum(string action)
        {
            // The match is exact and case-sensitive, so "ResetZone" or "resetZone " give null.
            return action switch
            {
                "resetZone" => EKeyAction.ResetZone,
                "startZoneNow" => EKeyAction.StartZoneNow,
                "startZoneDelay" => EKeyAction.StartZoneDelay,
                "blockZoneOn" => EKeyAction.BlockZoneOn,
                "blockZoneOff" => EKeyAction.BlockZoneOff,
                "blockZoneSwitch" => EKeyAction.BlockZoneSwitch,
                "blockDeviceOn" => EKeyAction.BlockDeviceOn,
                "blockDeviceOff" => EKeyAction.BlockDeviceOff,
                "blockDeviceSwitch" => EKeyAction.BlockDeviceSwitch,
                "resetZone all" => EKeyAction.ResetZoneAll,
                "stopSound" => EKeyAction.StopSound,
                _ => null
            };
        }

        /// <summary>
        /// Null or unlisted values give null. "resetZone all" keeps its space on both sides.
        /// </summary>
        public static string GetActionString(this EKeyAction? action)
        {
            // As an extension on the nullable type, this takes the result of GetActionEnum
            // directly, null included.
            return action switch
            {
                EKeyAction.ResetZone => "resetZone",
                EKeyAction.StartZoneNow => "startZoneNow",
                EKeyAction.StartZoneDelay => "startZoneDelay",
                EKeyAction.BlockZoneOn => "blockZoneOn",
                EKeyAction.BlockZoneOff => "blockZoneOff",
                EKeyAction.BlockZoneSwitch => "blockZoneSwitch",
                EKeyAction.BlockDeviceOn => "blockDeviceOn",
                EKeyAction.BlockDeviceOff => "blockDeviceOff",
                EKeyAction.BlockDeviceSwitch => "blockDeviceSwitch",
                EKeyAction.ResetZoneAll => "resetZone all",
                EKeyAction.StopSound => "stopSound",
                _ => null
            };
        }
    }
}
