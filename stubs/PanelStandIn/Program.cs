// Stand-in panel (no real device here): serves one StandInPanel on 127.0.0.1:<port>.
// Usage: dotnet run --project stubs/PanelStandIn -- 5000
// For a serial line bridge it to a pty: socat pty,raw,echo=0,link=/tmp/panel tcp:127.0.0.1:5000
using System.Text;
using PanelStandIn;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
var port = args.Length > 0 ? int.Parse(args[0]) : 5000;
using var panel = new StandInPanel(port);
panel.Start();
Console.WriteLine($"Stand-in panel serial {panel.Serial}, address {panel.Address}, listening on 127.0.0.1:{panel.Port}");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
stop.Wait();
