/*
 * Runs ModbusSDK against a Gateway acting as slave 1 on the far end of a SerialLine. It checks
 * that the SDK mirrors two tables keyed 1 to 2048, for registers 40001 and 50001 onward, writes
 * address slots, and sends commands to register 60001. Each test starts its own gateway through
 * StartGateway, which keeps it in a field so Dispose can release it; tests that need filled tables
 * call WaitForTables first. The last three tests cover a missing gateway, a missing port, and a
 * gateway that goes away and comes back.
 */
using System.IO.Ports;
using ModbusGateway;

namespace ModbusProtocol.Tests;

/// <summary>
/// ModbusSDK against the stand-in gateway (slave 1) on a socat pty pair.
/// </summary>
public sealed class ModbusSdkTests : IDisposable
{
    private readonly SerialLine line = new();
    /// <summary>
    /// Null until StartGateway runs; a test that disposes the gateway itself sets this back to null
    /// so Dispose does not release it a second time.
    /// </summary>
    private Gateway? gateway;

    public void Dispose()
    {
        // The gateway was built on line.B, so it is released before the line.
        gateway?.Dispose();
        line.Dispose();
    }

    private Gateway StartGateway()
    {
        gateway = new Gateway(line.B, 1);
        gateway.Start();
        return gateway;
    }

    private ModbusSDK Connect() => new(line.A, 9600, Parity.None, 1);

    /// <summary>
    /// Key 2048 is the highest slot of both tables, so the expected values there are taken as both
    /// tables having been read to the end.
    /// </summary>
    private static void WaitForTables(ModbusSDK sdk) =>
        Wait.Until(() => sdk.GetAddressRegisters()[2048] == 2048 && sdk.GetStateRegisters()[2048] == 0x8800,
            "tables were not read");

    [Fact]
    public void Connect_ReadsBothTablesAsTheGatewayHoldsThem()
    {
        var slave = StartGateway();
        slave.Registers[40001 + 124] = 777; // last register of the first chunk
        slave.Registers[50001 + 125] = 888; // first register of the second chunk
        using var sdk = Connect();

        WaitForTables(sdk);

        var address = sdk.GetAddressRegisters();
        var state = sdk.GetStateRegisters();
        Assert.Equal(Enumerable.Range(1, 2048), address.Keys.Order());
        // Key n maps to register 40000 + n here and to 50000 + n in the state table, so register
        // 40125 set above is address[125] and register 50126 is state[126].
        Assert.All(Enumerable.Range(1, 2048), n => Assert.Equal(slave.Registers[40000 + n], address[n]));
        Assert.All(Enumerable.Range(1, 2048), n => Assert.Equal(slave.Registers[50000 + n], state[n]));
        Assert.Equal(777, address[125]);
        Assert.Equal(888, state[126]);
    }

    [Fact]
    public void StateTable_FollowsTheGateway()
    {
        var slave = StartGateway();
        using var sdk = Connect();
        WaitForTables(sdk);

        slave.Registers[50005] = 0x1234;

        Wait.Until(() => sdk.GetStateRegisters()[5] == 0x1234, "state change was not polled");
    }

    [Fact]
    public void WriteAddress_ChangesTheWatchedSlot()
    {
        var slave = StartGateway();
        using var sdk = Connect();
        WaitForTables(sdk);

        // Register 40010 and table key 10 name the same slot, and both are checked right after the
        // call with no wait.
        sdk.WriteAddress(40010, 0x8305, 10);

        Assert.Equal(0x8305, slave.Registers[40010]);
        Assert.Equal(0x8305, sdk.GetAddressRegisters()[10]);
    }

    [Fact]
    public void Commands_ArriveAt60001AsValueAndCode()
    {
        var slave = StartGateway();
        using var sdk = Connect();
        WaitForTables(sdk);

        // Every command the Modbus monitor sends: value = panel * 256 + element, 0 for global ones.
        var commands = new (Func<bool> Send, ushort Value, ushort Code)[]
        {
            (() => sdk.ResetAll(), 0, 1),
            (() => sdk.ResetAlarmZone(3, 5), 773, 2),
            (() => sdk.AutoOnZone(3, 6), 774, 3),
            (() => sdk.AutoOffZone(3, 7), 775, 4),
            (() => sdk.DelayedStartZone(3, 8), 776, 5),
            (() => sdk.StartWithoutDelayZone(3, 9), 777, 6),
            (() => sdk.SuspendLaunchZone(3, 10), 778, 7),
            (() => sdk.BlockZone(3, 11), 779, 8),
            (() => sdk.UnblockZone(3, 12), 780, 9),
            (() => sdk.BlockDevice(1, 200), 456, 10),
            (() => sdk.UnblockDevice(1, 201), 457, 11),
            (() => sdk.DisableNotification(), 0, 12),
            (() => sdk.ResetDevice(2, 1), 513, 14)
        };

        foreach (var (send, value, code) in commands)
        {
            Assert.True(send());
            // The range 60001..60003 excludes its end, so it holds two registers, value then code;
            // BlockDevice(1, 200) gives 1 * 256 + 200 = 456 and code 10.
            Assert.Equal(new[] { value, code }, slave.Registers[60001..60003]);
        }
    }

    [Fact]
    public void NoGateway_TablesStayZeroAndNothingThrows()
    {
        using var sdk = Connect();
        Thread.Sleep(3500);

        Assert.False(sdk.ResetAll());
        sdk.WriteAddress(40010, 5, 10);

        Assert.All(sdk.GetStateRegisters().Values, v => Assert.Equal(0, v));
        // Key 10 is left out, since the write above may leave its 5 in the local table.
        Assert.All(sdk.GetAddressRegisters().Where(p => p.Key != 10).Select(p => p.Value), v => Assert.Equal(0, v));
    }

    [Fact]
    public void NoPort_TablesStayZeroAndNothingThrows()
    {
        using var sdk = new ModbusSDK(Path.Combine(Path.GetTempPath(), "no-such-port-" + Guid.NewGuid()), 9600, Parity.None, 1);
        Thread.Sleep(1500);

        Assert.False(sdk.DisableNotification());
        Assert.All(sdk.GetStateRegisters().Values, v => Assert.Equal(0, v));
    }

    [Fact]
    public void GatewayLost_TablesFallToZero_ThenAreReadAgain()
    {
        using var sdk = Connect();
        StartGateway();
        WaitForTables(sdk);

        gateway!.Dispose();
        gateway = null;
        // The SDK must zero both tables once the gateway stops answering, and StartGateway below
        // must bring them back.
        Wait.Until(() => sdk.GetAddressRegisters().Values.All(v => v == 0) && sdk.GetStateRegisters().Values.All(v => v == 0),
            "tables were not zeroed");

        StartGateway();
        WaitForTables(sdk);
    }
}
