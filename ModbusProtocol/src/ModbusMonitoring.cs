/*
 * Keeps two register maps, each keyed 1 to 2048, that a background loop fills; the loop starts in
 * the constructor. Each cycle first reads the address block from 40001 in chunks of at most 125
 * registers. It then re-reads the state block from 50001 every 50 ms until cancellation or an
 * exception. Any failure zeroes both maps, and the outer loop starts over after a one-second wait.
 * The maps are returned by reference, so callers see values as the loop thread writes them, and
 * writes go straight to the protocol.
 */
namespace ModbusProtocol;

internal sealed class ModbusMonitoring : IDisposable
{
    private const int BytesCount = 2048;

    private readonly IRTUProtocol protocol;
    private readonly Dictionary<int, ushort> addressRegisters;
    private readonly Dictionary<int, ushort> stateRegisters;
    private readonly CancellationTokenSource cancelTokenSource;

    public ModbusMonitoring(IRTUProtocol protocol)
    {
        this.protocol = protocol;

        cancelTokenSource = new CancellationTokenSource();
        addressRegisters = [];
        stateRegisters = [];

        foreach (var i in Enumerable.Range(1, BytesCount))
        {
            addressRegisters[i] = 0;
            stateRegisters[i] = 0;
        }

        // Not awaited; the first read happens only after the outer loop's initial one-second wait.
        Task.Run(Loop);
    }

    public void Dispose()
    {
        // Signals the waits in Loop, so the loop ends at its next WaitOne.
        cancelTokenSource.Cancel();
        protocol.Dispose();
    }

    public Dictionary<int, ushort> GetAddressRegisters()
    {
        return addressRegisters;
    }

    public Dictionary<int, ushort> GetStateRegisters()
    {
        return stateRegisters;
    }

    public void UpdateAddress(int address, ushort value)
    {
        addressRegisters[address] = value;
    }

    private void Loop()
    {
        while (!cancelTokenSource.Token.WaitHandle.WaitOne(1000))
        {
            try
            {
                for (var i = 0;;)
                {
                    // Chunks start at 0, 125, …, 2000, so there are 16 full reads and a last one
                    // of 2048 - 2000 = 48 registers.
                    var count = i + 125 > BytesCount ? (ushort)(BytesCount - i) : (ushort)125;
                    var registers = protocol.ReadRegisters((ushort)(40001 + i), count);

                    // The protocol returns an empty list when a read fails, so a count mismatch
                    // routes the failure to the catch below.
                    if (registers.Count != count)
                    {
                        throw new Exception();
                    }

                    foreach (var register in registers)
                    {
                        // i counts registers consumed, so the register at 40001 + i lands under
                        // key i + 1; for example, 40001 goes to key 1.
                        addressRegisters[(ushort)(i + 1)] = register;
                        i += 1;
                    }

                    if (i == BytesCount)
                    {
                        break;
                    }
                }

                // The address block is read only once per outer cycle, so it is read again only
                // after a failure restarts the cycle.
                while (!cancelTokenSource.Token.WaitHandle.WaitOne(50))
                {
                    for (var i = 0;;)
                    {
                        var count = i + 125 > BytesCount ? (ushort)(BytesCount - i) : (ushort)125;
                        var registers = protocol.ReadRegisters((ushort)(50001 + i), count);

                        if (registers.Count != count)
                        {
                            throw new Exception();
                        }

                        foreach (var register in registers)
                        {
                            stateRegisters[(ushort)(i + 1)] = register;
                            i += 1;
                        }

                        if (i == BytesCount)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Zeroed values mark the data as unavailable until the next successful cycle
                // refills them.
                foreach (var i in Enumerable.Range(1, BytesCount))
                {
                    addressRegisters[i] = 0;
                    stateRegisters[i] = 0;
                }
            }
        }
    }

    public void WriteRegister(ushort writeNumber, ushort value) => protocol.WriteRegister(writeNumber, value);
    /// <summary>
    /// The int target is cast to ushort, so only its low 16 bits reach the device.
    /// </summary>
    public void WriteRegisters(int writeNumber, ushort[] values) => protocol.WriteRegisters((ushort)writeNumber, values);
}
