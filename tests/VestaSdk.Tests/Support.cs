using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using PanelStandIn;
using TallaRen.Vesta.VestaSdk;
using TallaRen.Vesta.VestaSdk.Messages;
using SdkEvent = TallaRen.Vesta.VestaSdk.Event.Event;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VestaSdk.Tests;

public sealed class NullLogger : ILogger
{
    public void Debug(string message) { }
    public void Info(string message) { }
    public void Warn(string message) { }
    public void Exception(Exception exception) { }
}

/// <summary>
/// A stand-in panel on a free port and a PanelSdk connected to it; Connect waits until the SDK has
/// loaded the panel and keeps the events it saw on the way.
/// </summary>
public class ConnectedPanel : IDisposable
{
    public ConnectedPanel() : this(new StandInPanel())
    {
    }

    private ConnectedPanel(StandInPanel panel)
    {
        // Makes code-page encodings available to Encoding.GetEncoding beyond the few that .NET has
        // built in.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Panel = panel;
        // The panel must be listening on its port before the SDK connects to it.
        Panel.Start();
        // Sdk is already built here, because property initializers run before the constructor
        // body.
        Connected = Sdk.InitializeTCP("127.0.0.1", Panel.Port, 0x3F, new NullLogger());
        InitialEvents = EventsUntil(_ => Sdk.GetMonitoringState() == EMonitoringState.Connect, 60);
        InitialStatus = Panel.Devices.Select(d => ("Device", d.Address, d.Status)).Concat(Panel.Zones.Select(z => ("Zone", z.Address, z.Status))).ToList();
    }

    public static ConnectedPanel With(StandInPanel panel) => new(panel);

    public StandInPanel Panel { get; }
    public PanelSdk Sdk { get; } = new();
    public bool Connected { get; }
    public List<(EEventType Type, SdkEvent Event)> InitialEvents { get; }

    /// <summary>Status bytes of the stand-in's devices and zones when the SDK had loaded them.</summary>
    public List<(string Kind, byte Address, byte Status)> InitialStatus { get; }

    /// <summary>Drains the SDK's events until done holds for all collected so far.</summary>
    public List<(EEventType Type, SdkEvent Event)> EventsUntil(Func<List<(EEventType Type, SdkEvent Event)>, bool> done, int seconds = 30)
    {
        return Collect(() => Sdk.GetEvents().Select(e => (e.Item1, e.Item2)).ToList(), done, seconds);
    }

    public List<(EMessageType Type, Message Message)> MessagesUntil(Func<List<(EMessageType Type, Message Message)>, bool> done, int seconds = 30)
    {
        return Collect(() => Sdk.GetMessages().Select(e => (e.Item1, e.Item2)).ToList(), done, seconds);
    }

    /// <summary>
    /// The done check sees everything gathered so far, not just the latest poll. It runs before the
    /// time check, so a poll that satisfies done still returns after the limit has passed. With
    /// seconds at 0, a single unsatisfied poll throws.
    /// </summary>
    public static List<T> Collect<T>(Func<List<T>> poll, Func<List<T>, bool> done, int seconds)
    {
        var all = new List<T>();
        var watch = Stopwatch.StartNew();
        while (true)
        {
            all.AddRange(poll());
            if (done(all))
                return all;
            if (watch.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException($"gave up after {seconds} s with {all.Count} items");
            Thread.Sleep(100);
        }
    }

    public void WaitForState(EMonitoringState state, int seconds = 60)
    {
        // The poll returns nothing, so this call is only a timed wait on the SDK's monitoring
        // state.
        Collect(() => new List<int>(), _ => Sdk.GetMonitoringState() == state, seconds);
    }

    public static int FreePort()
    {
        // Port 0 lets the system choose a free port. The listener is stopped before returning, so
        // the caller binds that port again itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        Sdk.Dispose();
        Panel.Dispose();
    }
}
