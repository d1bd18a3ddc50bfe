/*
 * Converts LED mode codes from device configuration text to a nullable ELedMode and back, using
 * null for codes or values with no mapping. The fifteen codes that are read map one-to-one onto
 * fifteen members when written, so their round trip is exact. PowerDevice has no code of its own
 * and is written as "alarmDevice".
 */
namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class ELedModConverter
    {
        /// <summary>
        /// Unknown or null modes give null.
        /// </summary>
        public static ELedMode? GetModeEnum(this string mode)
        {
            // The match is exact and case-sensitive, so "FireAny" or "fireany" give null.
            return mode switch
            {
                "fireAny" => ELedMode.FireAny,
                "badAny" => ELedMode.BadAny,
                "startAny" => ELedMode.StartAny,
                "autoOffAny" => ELedMode.AutoOffAny,
                "stopAny" => ELedMode.StopAny,
                "openedAny" => ELedMode.OpenedAny,
                "fireZone" => ELedMode.FireZone,
                "startZone" => ELedMode.StartZone,
                "blockZone" => ELedMode.BlockZone,
                "activeDeviceRed" => ELedMode.ActiveDeviceRed,
                "notActiveDeviceGreen" => ELedMode.NotActiveDeviceGreen,
                "blockDevice" => ELedMode.BlockDevice,
                "badNetDevice" => ELedMode.BadNetDevice,
                "alarmDevice" => ELedMode.AlarmDevice,
                "valveState" => ELedMode.ValveState,
                _ => null
            };
        }

        /// <summary>
        /// As an extension on the nullable type, the result of GetModeEnum can be passed back
        /// without a null check.
        /// </summary>
        public static string GetModeString(this ELedMode? mode)
        {
            // Reading "alarmDevice" gives AlarmDevice, so a PowerDevice value written here reads
            // back as AlarmDevice.
            return mode switch
            {
                ELedMode.FireAny => "fireAny",
                ELedMode.BadAny => "badAny",
                ELedMode.StartAny => "startAny",
                ELedMode.AutoOffAny => "autoOffAny",
                ELedMode.StopAny => "stopAny",
                ELedMode.OpenedAny => "openedAny",
                ELedMode.FireZone => "fireZone",
                ELedMode.StartZone => "startZone",
                ELedMode.BlockZone => "blockZone",
                ELedMode.ActiveDeviceRed => "activeDeviceRed",
                ELedMode.ValveState => "valveState",
                ELedMode.NotActiveDeviceGreen => "notActiveDeviceGreen",
                ELedMode.BlockDevice => "blockDevice",
                ELedMode.BadNetDevice => "badNetDevice",
                ELedMode.AlarmDevice or ELedMode.PowerDevice => "alarmDevice",
                _ => null,
            };
        }
    }
}
