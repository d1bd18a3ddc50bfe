/*
 * Encoding helpers for the command frames: an XOR checksum seeded with 0xAA, a serial split into
 * 7-bit bytes plus one byte of their high bits, a capped event step, and a packed 32-bit date-time
 * that GetDateTime reads and GetDateTimeInBytes writes.
 */
using System.Collections;

namespace TallaRen.Vesta.VestaSdk;

internal static class Helper
{ 
    public static byte GetXor(this IEnumerable<byte> list)
    {
        // For [0x80, 0x06]: 0xAA^0x80 gives 0x2A, then ^0x06 gives 0x2C.
        return list.Aggregate<byte, byte>(0xAA, (current, t) => (byte)(current ^ t));
    }

    public static IEnumerable<byte> CreateSerial(uint serial)
    {
        // Serial 0x00818283 gives 03, 02, 01, then a fourth byte of 7 from the three high bits.
        var list = new List<byte> { (byte)(serial & 0x7f), (byte)((serial >> 8) & 0x7f), (byte)((serial >> 16) & 0x7f) };

        byte serialDeviceType = 0;
        if ((serial & (1 << 7)) != 0)
            serialDeviceType |= 1;
        if ((serial & (1 << 15)) != 0)
            serialDeviceType |= 2;
        if ((serial & (1 << 23)) != 0)
            serialDeviceType |= 4;

        list.Add(serialDeviceType);

        return list;
    }

    public static int CalcEvent(int lastReadEvent, int lastEvent)
    {
        // For example, (10, 20) gives 17 and (10, 15) gives 15.
        if (lastReadEvent + 7 <= lastEvent)
            return lastReadEvent + 7;

        return lastEvent;
    }

    public static DateTime GetDateTime(List<byte> answer)
    {
        // An answer with fewer than four bytes throws here, because this line sits outside the
        // try.
        var value = answer[0] + (answer[1] << 8) + (answer[2] << 16) + (answer[3] << 24);

        try
        {
            // From bit 0 up: seconds take 6 bits, minutes 6, hours 5, day 5, month 4, and years
            // since 2000 take 6; an impossible date, such as month 0, returns 2000-01-01.
            return new DateTime(((value >> 26) & 0x3f) + 2000, (value >> 22) & 0xf, (value >> 17) & 0x1f, (value >> 12) & 0x1f, (value >> 6) & 0x3f, value & 0x3f);
        }
        catch
        {
            return new DateTime(2000, 1, 1);
        }
    }

    public static IEnumerable<byte> GetDateTimeInBytes(DateTime dateTime)
    {
        // local function
        IEnumerable<bool> GetBitsFromInt(int value, int size)
        {
            return new BitArray(new[]{ value }).Cast<bool>().Take(size);
        }

        var seconds = GetBitsFromInt(dateTime.Second, 6);
        var minutes = GetBitsFromInt(dateTime.Minute, 6);
        var hours = GetBitsFromInt(dateTime.Hour, 5);
        var days = GetBitsFromInt(dateTime.Day, 5);
        var months = GetBitsFromInt(dateTime.Month, 4);
        var years = GetBitsFromInt(dateTime.Year - 2000, 6);

        // Seconds take the lowest bits, matching GetDateTime.
        var result = new BitArray(seconds.Concat(minutes.Concat(hours.Concat(days.Concat(months.Concat(years))))).ToArray());

        var bytes = new byte[4];
        result.CopyTo(bytes, 0);

        return bytes;
    }
}
