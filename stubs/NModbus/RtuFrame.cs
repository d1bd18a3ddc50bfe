// Part of the Modbus stand-ins (stubs/NModbus and stubs/ModbusGateway, which links this file): the RTU
// framing both ends share, CRC-16 (polynomial 0xA001, start 0xFFFF, low byte first) and exact reads.
using System.IO.Ports;

namespace Modbus.Device;

internal static class RtuFrame
{
    /// <summary>
    /// Reads exactly count bytes; the port's ReadTimeout bounds each read (TimeoutException).
    /// </summary>
    public static byte[] ReadExact(SerialPort port, int count)
    {
        var buffer = new byte[count];
        for (var read = 0; read < count;)
        {
            read += port.Read(buffer, read, count - read);
        }

        return buffer;
    }

    public static void AppendCrc(byte[] frame)
    {
        var crc = Crc16(frame, frame.Length - 2);
        frame[^2] = (byte)crc;
        frame[^1] = (byte)(crc >> 8);
    }

    public static ushort Crc16(byte[] data, int length)
    {
        ushort crc = 0xFFFF;
        for (var i = 0; i < length; i++)
        {
            crc ^= data[i];
            for (var bit = 0; bit < 8; bit++)
            {
                crc = (crc & 1) != 0 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
            }
        }

        return crc;
    }
}
