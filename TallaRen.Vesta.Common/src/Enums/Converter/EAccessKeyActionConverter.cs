/*
 * Converts between the text codes of access key actions and EAccessKeyAction, with the two
 * switches written as mirror images so that a value read by GetActionEnum writes back as the same
 * string. Matching is exact and case-sensitive, so "ResetZone" or "resetZone " with a trailing
 * space falls to the default. Unknown text reads as None, and None writes as null, so an
 * unrecognised code does not survive a round trip.
 */
namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EAccessKeyActionConverter
    {
        public static EAccessKeyAction GetActionEnum(string action)
        {
            // Null text also reaches the discard arm and returns None. "resetZone all" contains a
            // space and is a separate code from "resetZone".
            return action switch
            {
                "access2" => EAccessKeyAction.AccessPassword2,
                "access3" => EAccessKeyAction.AccessPassword3,
                "resetZone" => EAccessKeyAction.ResetZone,
                "startZoneNow" => EAccessKeyAction.StartZoneNow,
                "startZoneDelay" => EAccessKeyAction.StartZoneDelay,
                "blockZoneOn" => EAccessKeyAction.BlockZoneOn,
                "blockZoneOff" => EAccessKeyAction.BlockZoneOff,
                "blockZoneSwitch" => EAccessKeyAction.BlockZoneSwitch,
                "blockDeviceOn" => EAccessKeyAction.BlockDeviceOn,
                "blockDeviceOff" => EAccessKeyAction.BlockDeviceOff,
                "blockDeviceSwitch" => EAccessKeyAction.BlockDeviceSwitch,
                "resetZone all" => EAccessKeyAction.ResetZoneAll,
                "stopSound" => EAccessKeyAction.StopSound,
                _ => EAccessKeyAction.None
            };
        }

        /// <summary>
        /// Extension method, so it can be called as action.GetActionString(). Any value without a
        /// case, None included, returns null instead of throwing, so callers must handle a null
        /// result.
        /// </summary>
        public static string GetActionString(this EAccessKeyAction action)
        {
            switch (action)
            {
                case EAccessKeyAction.AccessPassword2:
                    return "access2";
                case EAccessKeyAction.AccessPassword3:
                    return "access3";
                case EAccessKeyAction.ResetZone:
                    return "resetZone";
                case EAccessKeyAction.StartZoneNow:
                    return "startZoneNow";
                case EAccessKeyAction.StartZoneDelay:
                    return "startZoneDelay";
                case EAccessKeyAction.BlockZoneOn:
                    return "blockZoneOn";
                case EAccessKeyAction.BlockZoneOff:
                    return "blockZoneOff";
                case EAccessKeyAction.BlockZoneSwitch:
                    return "blockZoneSwitch";
                case EAccessKeyAction.BlockDeviceOn:
                    return "blockDeviceOn";
                case EAccessKeyAction.BlockDeviceOff:
                    return "blockDeviceOff";
                case EAccessKeyAction.BlockDeviceSwitch:
                    return "blockDeviceSwitch";
                case EAccessKeyAction.ResetZoneAll:
                    return "resetZone all";
                case EAccessKeyAction.StopSound:
                    return "stopSound";
                default:
                    return null;
            }
        }
    }
}
