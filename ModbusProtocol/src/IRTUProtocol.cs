/*
 * Declares the register read, single write and block write calls, plus disposal, that the
 * monitoring and command code rely on.
 */
namespace ModbusProtocol;

internal interface IRTUProtocol : IDisposable
{
    List<ushort> ReadRegisters(ushort startAddress, ushort num);
    void WriteRegister(ushort address, ushort value);
    void WriteRegisters(ushort address, ushort[] data);
}
