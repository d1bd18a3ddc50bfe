/*
 * Builds the key name for a key type. num is used only by None, by ResetSection, and by the four
 * section keys on devices other than DCWF. For example, StartSection with num 2 gives "start2",
 * but on a DCWF device it gives "key_start" and num is ignored. Unlisted types throw
 * ArgumentOutOfRangeException.
 */
using System;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EKeyTypeConverter
    {
        public static string GetTypeString(this EKeyType type, int num, EDeviceType deviceType)
        {
            return type switch
            {
                EKeyType.None => $"key_{num}",
                EKeyType.Reset => "key_reset",
                EKeyType.Test => "key_test",
                EKeyType.ResetSection => $"reset{num}",
                EKeyType.StartSection => deviceType == EDeviceType.DCWF ? "key_start" : $"start{num}",
                EKeyType.StopSection => deviceType == EDeviceType.DCWF ? "key_stop" : $"stop{num}",
                EKeyType.AutoOffSection => deviceType == EDeviceType.DCWF ? "key_auto_off" : $"autoOff{num}",
                EKeyType.AutoOnSection => deviceType == EDeviceType.DCWF ? "key_auto_on" : $"autoOn{num}",
                _ => throw new ArgumentOutOfRangeException(),
            };
        }
    }
}
