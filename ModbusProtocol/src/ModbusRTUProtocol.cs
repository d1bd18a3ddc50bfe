/*
 * Implements the register calls as a Modbus RTU master on a serial port for one slave id. The port
 * is opened lazily by the first request, and the master is created at that moment. Reads and
 * single writes swallow failures, and a failed read returns an empty list. Block writes rethrow,
 * so callers can report a failed command. On a failed request the master is disposed, and each
 * call into it runs under a lock shared by the polling thread and command callers.
 */
using System.IO.Ports;
using Modbus.Device;

namespace ModbusProtocol;

internal sealed class ModbusRTUProtocol : IRTUProtocol
{
    private readonly SerialPort serialPort;
    private readonly object lockObject = new();
    private readonly int slaveId;
    private ModbusSerialMaster? master;

    public ModbusRTUProtocol(string comPort, int baudRate, Parity parity, int slaveId)
    {
        this.slaveId = slaveId;
        // Eight data bits and one stop bit, with one-second timeouts, so an unanswered request
        // surfaces as an exception inside the request.
        serialPort = new SerialPort(comPort, baudRate, parity, 8, StopBits.One)
        {
            ReadTimeout = 1000,
            WriteTimeout = 1000
        };
    }

    public void Dispose()
    {
        master?.Dispose();
        serialPort.Dispose();
    }

    public List<ushort> ReadRegisters(ushort startAddress, ushort num)
    {
        try
        {
            if (!Open())
            {
                // An empty list lets the monitoring loop treat an unopenable port the same as a
                // short read.
                return [];
            }

            lock (lockObject)
            {
                // The slave id is cast to byte, so only its low 8 bits are sent.
                return master!.ReadHoldingRegisters((byte)slaveId, startAddress, num).ToList();
            }
        }
        catch
        {
            master?.Dispose();
            return [];
        }
    }

    public void WriteRegister(ushort address, ushort value)
    {
        try
        {
            if (!Open())
            {
                return;
            }

            lock (lockObject)
            {
                master!.WriteSingleRegister((byte)slaveId, address, value);
            }
        }
        catch
        {
            master?.Dispose();
        }
    }

    /// <summary>
    /// Throws when the port cannot open or the request fails, so a command can report that it was
    /// not written.
    /// </summary>
    public void WriteRegisters(ushort address, ushort[] data)
    {
        try
        {
            if (!Open())
            {
                throw new IOException($"{serialPort.PortName} cannot be opened");
            }

            lock (lockObject)
            {
                master!.WriteMultipleRegisters((byte)slaveId, address, data);
            }
        }
        catch
        {
            master?.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Creates the master only after the port opens successfully; an already open port returns true
    /// without creating a new master, and any exception from opening yields false.
    /// </summary>
    private bool Open()
    {
        try
        {
            if (serialPort.IsOpen)
            {
                return true;
            }

            serialPort.Open();
            master = ModbusSerialMaster.CreateRtu(serialPort);

            return true;
        }
        catch
        {
            return false;
        }
    }
}
