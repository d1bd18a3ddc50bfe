// Stand-in for the Modbus master library that ModbusProtocol was written against (not served by
// any registry here). A small Modbus RTU master on a SerialPort: function codes 3, 6 and 16, CRC-16,
// exception replies, timeouts from the port. Only the members ModbusProtocol calls. Addresses go on the wire as
// passed (no 0/1-based translation). Dispose closes the port.
using System.IO.Ports;

namespace Modbus.Device;

public sealed class ModbusSerialMaster : IDisposable
{
    private readonly SerialPort port;

    private ModbusSerialMaster(SerialPort port)
    {
        this.port = port;
    }

    public static ModbusSerialMaster CreateRtu(SerialPort serialPort) => new(serialPort);

    public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
    {
        var reply = Request(slaveAddress, 3, [Hi(startAddress), Lo(startAddress), Hi(numberOfPoints), Lo(numberOfPoints)]);
        if (reply.Length != 1 + numberOfPoints * 2 || reply[0] != numberOfPoints * 2)
        {
            throw new IOException("Modbus: wrong byte count in reply");
        }

        var result = new ushort[numberOfPoints];
        for (var i = 0; i < numberOfPoints; i++)
        {
            result[i] = (ushort)(reply[1 + i * 2] << 8 | reply[2 + i * 2]);
        }

        return result;
    }

    public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
    {
        Request(slaveAddress, 6, [Hi(registerAddress), Lo(registerAddress), Hi(value), Lo(value)]);
    }

    public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
    {
        var pdu = new List<byte> { Hi(startAddress), Lo(startAddress), 0, (byte)data.Length, (byte)(data.Length * 2) };
        foreach (var value in data)
        {
            pdu.Add(Hi(value));
            pdu.Add(Lo(value));
        }

        Request(slaveAddress, 16, pdu.ToArray());
    }

    public void Dispose()
    {
        port.Close();
    }

    /// <summary>
    /// Sends one frame and returns the reply's data after the function code (CRC checked).
    /// FC3 replies carry a byte count; FC6/FC16 replies echo four bytes.
    /// </summary>
    private byte[] Request(byte slave, byte function, byte[] pdu)
    {
        var frame = new byte[pdu.Length + 4];
        frame[0] = slave;
        frame[1] = function;
        pdu.CopyTo(frame, 2);
        RtuFrame.AppendCrc(frame);

        port.DiscardInBuffer();
        port.Write(frame, 0, frame.Length);

        var head = RtuFrame.ReadExact(port, 3);
        if (head[0] != slave || (head[1] & 0x7F) != function)
        {
            throw new IOException("Modbus: reply from another slave or function");
        }

        var restLength = (head[1] & 0x80) != 0 ? 2 : function == 3 ? head[2] + 2 : 5;
        var reply = head.Concat(RtuFrame.ReadExact(port, restLength)).ToArray();
        var crc = RtuFrame.Crc16(reply, reply.Length - 2);
        if (reply[^2] != (byte)crc || reply[^1] != (byte)(crc >> 8))
        {
            throw new IOException("Modbus: CRC error");
        }

        if ((head[1] & 0x80) != 0)
        {
            throw new IOException($"Modbus: slave {slave} exception {head[2]} on function {function}");
        }

        return reply[2..^2];
    }

    private static byte Hi(ushort value) => (byte)(value >> 8);
    private static byte Lo(ushort value) => (byte)value;
}
