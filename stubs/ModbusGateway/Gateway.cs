// Stand-in for the fire-alarm panel's Modbus gateway (a device not available here): a plain Modbus RTU
// slave on a serial line (e.g. a pty made by socat) with a register table of its own. It answers
// function codes 3 (read holding registers), 6 (write single register) and 16 (write multiple
// registers), addresses taken raw as they come on the wire, in the blocks ModbusProtocol uses:
// 40001-42048 (address table), 50001-52048 (state table) and 60001-60002 (command: value, code).
// Writes change what later reads return. Other addresses get exception 2, other functions exception 1.
using System.IO.Ports;
using Modbus.Device;

namespace ModbusGateway;

public sealed class Gateway : IDisposable
{
    private static readonly (int First, int Last)[] Blocks = [(40001, 42048), (50001, 52048), (60001, 60002)];

    private readonly SerialPort port;
    private readonly byte slaveId;
    private readonly TextWriter? log;
    private readonly CancellationTokenSource cancel = new();
    private Task? loop;

    /// <summary>The register table, indexed by the raw wire address.</summary>
    public ushort[] Registers { get; } = new ushort[65536];

    public Gateway(string portName, byte slaveId, TextWriter? log = null)
    {
        this.slaveId = slaveId;
        this.log = log;
        port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 200, WriteTimeout = 1000 };

        // Initial content: address slot n watches n; state slot n is n with the top bit set.
        for (var n = 1; n <= 2048; n++)
        {
            Registers[40000 + n] = (ushort)n;
            Registers[50000 + n] = (ushort)(n | 0x8000);
        }
    }

    public void Start()
    {
        port.Open();
        port.DiscardInBuffer();
        loop = Task.Run(Loop);
    }

    public void Dispose()
    {
        cancel.Cancel();
        loop?.Wait(2000);
        port.Close();
    }

    private void Loop()
    {
        while (!cancel.IsCancellationRequested)
        {
            try
            {
                var frame = ReadFrame();
                if (frame == null || frame[0] != slaveId)
                {
                    continue;
                }

                var reply = Answer(frame);
                RtuFrame.AppendCrc(reply);
                port.Write(reply, 0, reply.Length);
            }
            catch (TimeoutException)
            {
                // Silence on the line (or a frame cut short): start again with the next byte.
            }
            catch (Exception) when (cancel.IsCancellationRequested)
            {
            }
        }
    }

    /// <summary>Reads one request frame; null when its function is unknown or its CRC is wrong.</summary>
    private byte[]? ReadFrame()
    {
        var head = RtuFrame.ReadExact(port, 2);
        int restLength;
        switch (head[1])
        {
            case 3:
            case 6:
                restLength = 6;
                break;
            case 16:
                var counts = RtuFrame.ReadExact(port, 5);
                head = [.. head, .. counts];
                restLength = counts[4] + 2;
                break;
            default:
                // Unknown length: drop what is buffered, answer exception 1 if the frame was ours.
                Thread.Sleep(20);
                port.DiscardInBuffer();
                return head[0] == slaveId ? [head[0], head[1]] : null;
        }

        byte[] frame = [.. head, .. RtuFrame.ReadExact(port, restLength)];
        var crc = RtuFrame.Crc16(frame, frame.Length - 2);
        if (frame[^2] != (byte)crc || frame[^1] != (byte)(crc >> 8))
        {
            port.DiscardInBuffer();
            return null;
        }

        return frame;
    }

    private byte[] Answer(byte[] frame)
    {
        var function = frame[1];
        if (function is not (3 or 6 or 16))
        {
            return Exception(function, 1);
        }

        var address = frame[2] << 8 | frame[3];
        var count = function == 6 ? 1 : frame[4] << 8 | frame[5];
        if (count is < 1 or > 125 || (function == 16 && frame[6] != count * 2))
        {
            return Exception(function, 3);
        }

        if (!Blocks.Any(b => address >= b.First && address + count - 1 <= b.Last))
        {
            return Exception(function, 2);
        }

        switch (function)
        {
            case 3:
                var reply = new byte[3 + count * 2 + 2];
                reply[0] = slaveId;
                reply[1] = 3;
                reply[2] = (byte)(count * 2);
                for (var i = 0; i < count; i++)
                {
                    reply[3 + i * 2] = (byte)(Registers[address + i] >> 8);
                    reply[4 + i * 2] = (byte)Registers[address + i];
                }

                return reply;
            case 6:
                Registers[address] = (ushort)(frame[4] << 8 | frame[5]);
                log?.WriteLine($"FC06 {address} = {Registers[address]}");
                break;
            default:
                for (var i = 0; i < count; i++)
                {
                    Registers[address + i] = (ushort)(frame[7 + i * 2] << 8 | frame[8 + i * 2]);
                }

                log?.WriteLine($"FC16 {address} [{string.Join(", ", Registers[address..(address + count)])}]");
                break;
        }

        // FC6 and FC16 replies echo the first four data bytes.
        return [frame[0], frame[1], frame[2], frame[3], frame[4], frame[5], 0, 0];
    }

    private byte[] Exception(byte function, byte code) => [slaveId, (byte)(function | 0x80), code, 0, 0];
}
