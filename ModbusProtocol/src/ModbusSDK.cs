/*
 * Public entry point that builds the serial protocol and a monitor over it, so polling begins as
 * soon as an instance is constructed. Each panel command writes a two-register block at 60001,
 * value first and command code second, and reports success as a bool. The value packs the panel
 * address into the high byte and the zone or device address into the low byte. Register maps come
 * straight from the monitor. WriteAddress writes one register and then sets the local address map
 * entry without waiting for the next poll.
 */
using System.IO.Ports;

namespace ModbusProtocol;

public sealed class ModbusSDK : IDisposable
{
    private readonly IRTUProtocol protocol;
    private readonly ModbusMonitoring monitoring;

    public ModbusSDK(string comport, int baudRate, Parity parity, int slaveAddress)
    {
        protocol = new ModbusRTUProtocol(comport, baudRate, parity, slaveAddress);
        monitoring = new ModbusMonitoring(protocol);
    }

    public bool ResetAlarmZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(2, CalcVaule(addressPanel, addressZone)));
    }

    public bool AutoOnZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(3, CalcVaule(addressPanel, addressZone)));
    }

    public bool AutoOffZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(4, CalcVaule(addressPanel, addressZone)));
    }

    public bool DelayedStartZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(5, CalcVaule(addressPanel, addressZone)));
    }

    public bool StartWithoutDelayZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(6, CalcVaule(addressPanel, addressZone)));
    }

    public bool SuspendLaunchZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(7, CalcVaule(addressPanel, addressZone)));
    }

    public bool BlockZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(8, CalcVaule(addressPanel, addressZone)));
    }

    public bool UnblockZone(int addressPanel, int addressZone)
    {
        return RunCommand(() => SetCommand(9, CalcVaule(addressPanel, addressZone)));
    }

    public bool BlockDevice(int addressPanel, int addressDevice)
    {
        return RunCommand(() => SetCommand(10, CalcVaule(addressPanel, addressDevice)));
    }

    public bool UnblockDevice(int addressPanel, int addressDevice)
    {
        return RunCommand(() => SetCommand(11, CalcVaule(addressPanel, addressDevice)));
    }

    public bool DisableNotification()
    {
        // Commands without a target send 0 as the value register.
        return RunCommand(() => SetCommand(12, 0));
    }

    public bool ResetDevice(int addressPanel, int addressDevice)
    {
        return RunCommand(() => SetCommand(14, CalcVaule(addressPanel, addressDevice)));
    }

    public bool ResetAll()
    {
        return RunCommand(() => SetCommand(1, 0));
    }

    public void WriteAddress(ushort writeNumber, ushort value, int address)
    {
        monitoring.WriteRegister(writeNumber, value);
        // Sets the shared address map directly; the polling loop overwrites it only when it next
        // reads the address block.
        monitoring.UpdateAddress(address, value);
    }

    public Dictionary<int, ushort> GetAddressRegisters() => monitoring.GetAddressRegisters();
    public Dictionary<int, ushort> GetStateRegisters() => monitoring.GetStateRegisters();

    /// <summary>
    /// Register 60001 receives the target value and 60002 the command code.
    /// </summary>
    private void SetCommand(ushort command, ushort value) => monitoring.WriteRegisters(60001, [value, command]);
    /// <summary>
    /// Returns false when the action throws, as the command write does when the port cannot open
    /// or the gateway does not answer.
    /// </summary>
    private static bool RunCommand(Action command)
    {
        try
        {
            // Only exceptions count as failure; since the block write rethrows an unopenable port
            // or a failed request, those cases return false.
            command.Invoke();
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static ushort CalcVaule(int panelAddress, int address)
    {
        // Panel 3, zone 5 gives 3 * 256 + 5 = 773 (0x0305); results above 65535 wrap in the ushort
        // cast.
        return (ushort)(panelAddress * 256 + address);
    }

    public void Dispose()
    {
        protocol.Dispose();
        // Also cancels the polling loop.
        monitoring.Dispose();
    }
}
