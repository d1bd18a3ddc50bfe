// Stand-in Modbus gateway: runs Gateway (see Gateway.cs) on a serial port until Enter or Ctrl+C.
// Usage: dotnet run --project stubs/ModbusGateway -- <port path> [slave id, default 1]
using ModbusGateway;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: ModbusGateway <port path> [slave id]");
    return 1;
}

var slaveId = args.Length > 1 ? byte.Parse(args[1]) : (byte)1;
using var gateway = new Gateway(args[0], slaveId, Console.Out);
gateway.Start();
Console.WriteLine($"Modbus gateway stand-in on {args[0]}, slave {slaveId}");

var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stop.Set();
};
_ = Task.Run(() =>
{
    if (Console.ReadLine() != null)
    {
        stop.Set();
    }
});
stop.Wait();
return 0;
