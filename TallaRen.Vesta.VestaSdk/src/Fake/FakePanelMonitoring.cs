/*
 * Simulates a monitored network of panels without hardware. InitLoop starts a background task that
 * first builds 63 panels, each with 255 devices and 255 zones, and queues an initial event for
 * every element. After that, once a second, it applies up to 100 random state changes. Each change
 * appends to two queues, a change event and a display message, and each queue has its own lock.
 * Consumers on other threads drain those queues through GetChangeEvents and GetMessages, while
 * GetMonitoringState reports Connect only once the build has finished.
 */
using TallaRen.Vesta.VestaSdk.Elements;
using TallaRen.Vesta.VestaSdk.Elements.Helper;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Event;

namespace TallaRen.Vesta.VestaSdk.Fake;

internal class FakePanelMonitoring : IDisposable
{
    #region Fields

    /// <summary>
    /// Panel addresses run from 1 to this value, and both Init and the random picks in Loop depend
    /// on it.
    /// </summary>
    private const int PanelCount = 63;

    /// <summary>
    /// Serves both as the stop signal polled by Init and Loop and as the handle Loop waits on for
    /// its one-second timer.
    /// </summary>
    private readonly CancellationTokenSource cancelTokenSource;
    /// <summary>
    /// Pending change events, filled by the background task and emptied by GetChangeEvents; touch
    /// only while holding eventsLock.
    /// </summary>
    private readonly List<(EEventType type, Event.Event @event)> Events = [];
    private readonly object eventsLock = new();
    /// <summary>
    /// Pending display messages, with the same producer and consumer pattern but guarded by
    /// messagesLock.
    /// </summary>
    private readonly List<(Messages.EMessageType type, Messages.Message message)> Messages = [];
    private readonly object messagesLock = new();
    /// <summary>
    /// Read and written only by the background task, so it has no lock.
    /// </summary>
    private readonly List<Panel> panels = [];
    private readonly Random rnd;
    /// <summary>
    /// Stays null until InitLoop runs, which Dispose tolerates through the null-conditional calls.
    /// </summary>
    private Task? task;

    /// <summary>
    /// Written once by the background task at the end of Init and read from other threads by
    /// GetMonitoringState.
    /// </summary>
    private EMonitoringState monitoringState = EMonitoringState.Init;

    #endregion

    public FakePanelMonitoring()
    {
        cancelTokenSource = new CancellationTokenSource();
        rnd = new Random();
    }

    public void Dispose()
    {
        // Disposes the token source without calling Cancel. The next read of its Token property in
        // Loop then throws ObjectDisposedException, and Loop's catch-all swallows it, which ends
        // the task that Wait blocks on.
        cancelTokenSource.Dispose();
        try
        {
            task?.Wait();
        }
        catch (ObjectDisposedException)
        {
        }
        task?.Dispose();
    }

    public EMonitoringState GetMonitoringState() => monitoringState;

    internal List<(EEventType type, Event.Event @event)> GetChangeEvents()
    {
        // Copies and clears in one locked step, so each event reaches one caller and none added in
        // between is lost. An empty list means nothing has changed since the last call.
        lock (eventsLock)
        {
            var events = Events.ToList();
            Events.Clear();
            return events;
        }
    }

    internal List<(Messages.EMessageType type, Messages.Message message)> GetMessages()
    {
        lock (messagesLock)
        {
            var messages = this.Messages.ToList();

            this.Messages.Clear();

            return messages;
        }
    }

    internal void InitLoop()
    {
        // The token passed here only stops the task from starting if it is already cancelled. A
        // running loop stops through the checks inside Loop.
        task = Task.Run(Loop, cancelTokenSource.Token);
    }

    private void Loop()
    {
        try
        {
            // Runs on the background thread, so InitLoop returns at once and the state stays Init
            // for about 33.5 seconds (2 s plus 63 × 0.5 s).
            Init();

            // WaitOne returns false after the 1000 ms timeout, so one batch runs per second. It
            // returns true as soon as cancellation is signalled, which ends the loop.
            while (!cancelTokenSource.Token.WaitHandle.WaitOne(1000))
            {
                // Each batch makes up to 100 changes and stops early once cancellation is
                // requested.
                foreach (var _ in Enumerable.Range(0, 100).TakeWhile(_ => !cancelTokenSource.IsCancellationRequested))
                {
                    // Next(0, 2) yields 0 or 1, choosing a zone change or a device change with
                    // equal odds.
                    var type = rnd.Next(0, 2);

                    switch (type)
                    {
                        case 0: //zone change state
                            {
                                // Next's upper bound is exclusive, so panels are 1..63 and zones
                                // 1..254. Zone 255, which Init creates, is never changed here.
                                var panel = rnd.Next(1, PanelCount + 1);
                                var zone = rnd.Next(1, 255);

                                // First relies on Init having built the picked panel and zone; if
                                // one is missing, it throws and the catch-all in Loop ends the
                                // task.
                                var fakeZone = panels.First(item => item.Address == panel).Zones.First(item => item.Address == zone);

                                var oldState = fakeZone.State;

                                // With the exclusive bound of Length - 1, the last value returned
                                // by GetValues is never chosen. The new state can equal the old
                                // one.
                                fakeZone.State = Enum.GetValues<EZoneState>()[rnd.Next(0, Enum.GetValues<EZoneState>().Length - 1)];

                                // The initializer's assignment also sets fakeZone.IsDefect, so
                                // this block must run before the message below, which reads that
                                // flag back.
                                lock (eventsLock)
                                {
                                    Events.Add(
                                        (
                                            EEventType.Zone,
                                            new ZoneEvent()
                                            {
                                                ZoneAddress = fakeZone.Address,
                                                PanelAddress = fakeZone.PanelAddress,
                                                OldState = oldState,
                                                NewState = fakeZone.State,
                                                IsDefect = (fakeZone.IsDefect = rnd.Next(0, 2) == 1)
                                            })
                                        );
                                }

                                lock (messagesLock)
                                {
                                    Messages.Add(
                                        (
                                            VestaSdk.Messages.EMessageType.EvZoneChange,
                                            new Messages.ZoneMessage(DateTime.Now, fakeZone.PanelAddress, fakeZone.Address, fakeZone.State!.Value, fakeZone.IsDefect)
                                        )
                                    );
                                }
                            }
                            break;
                        case 1: //device change state
                            {
                                var panel = rnd.Next(1, PanelCount + 1);
                                var device = rnd.Next(1, 255);

                                var fakeDevice = panels.First(item => item.Address == panel).Devices.First(item => item.Address == device);

                                var oldState = fakeDevice.State;

                                fakeDevice.State = Enum.GetValues<EDeviceState>()[rnd.Next(0, Enum.GetValues<EDeviceState>().Length - 1)];

                                lock (eventsLock)
                                {
                                    // Device events carry no defect flag, unlike zone events.
                                    Events.Add(
                                        (
                                            EEventType.Device,
                                            new DeviceEvent()
                                            {
                                                DeviceAddress = fakeDevice.Address,
                                                PanelAddress = fakeDevice.PanelAddress,
                                                OldState = oldState,
                                                NewState = fakeDevice.State
                                            })
                                        );
                                }

                                lock (messagesLock)
                                {
                                    Messages.Add(
                                        (
                                            VestaSdk.Messages.EMessageType.EvDeviceChange,
                                            new Messages.DeviceMessage(DateTime.Now, fakeDevice)
                                        )
                                    );
                                }
                            }
                            break;
                    }
                }
            }
        }
        catch
        {
        }
    }

    private void Init()
    {
        // Panels get addresses 1..63 and serials 10300000..10300062; for example, num 0 gives
        // address 1 and serial 10300000.
        foreach (var panel in Enumerable.Range(0, PanelCount)
                                        .Select(num => new Panel
                                        {
                                            Address = (byte)(num + 1),
                                            Serial = (uint)(10300000 + num)
                                        })
                                        .TakeWhile(_ => !cancelTokenSource.IsCancellationRequested))
        {
            panels.Add(panel);
            lock (eventsLock)
            {
                // An event is queued as each panel is added, so consumers see every panel before
                // any of its devices or zones.
                var panelEvent = PanelHelper.CreateEvent(panel);
                panelEvent.Serial = panel.Serial;
                Events.Add((EEventType.Panel, panelEvent));
            }
        }

        // Thread.Sleep does not react to cancellation, so Dispose may wait through this 2-second
        // pause.
        Thread.Sleep(2000);

        panels.ForEach(panel =>
        {
            // After cancellation, every remaining panel returns here and skips both its elements
            // and its 500 ms sleep.
            if (cancelTokenSource.IsCancellationRequested) return;

            // Devices and zones start at Ok, and their initial events leave OldState unset.
            foreach (var device in Enumerable.Range(1, 255)
                                             .TakeWhile(_ => !cancelTokenSource.IsCancellationRequested)
                                             .Select(num => new Device
                                             {
                                                 Address = (byte)num,
                                                 PanelAddress = panel.Address,
                                                 State = EDeviceState.Ok
                                             }))
            {
                panel.Devices.Add(device);
                lock (eventsLock)
                {
                    Events.Add(
                        (
                            EEventType.Device,
                            new DeviceEvent()
                            {
                                DeviceAddress = device.Address,
                                PanelAddress = device.PanelAddress,
                                NewState = device.State
                            })
                        );
                }
            }

            foreach (var zone in Enumerable.Range(1, 255)
                                           .TakeWhile(_ => !cancelTokenSource.IsCancellationRequested)
                                           .Select(num => new Zone
                                           {
                                               Address = (byte)num,
                                               PanelAddress = panel.Address,
                                               State = EZoneState.Ok
                                           }))
            {
                panel.Zones.Add(zone);
                lock (eventsLock)
                {
                    Events.Add(
                        (
                            EEventType.Zone,
                            new ZoneEvent()
                            {
                                ZoneAddress = zone.Address,
                                PanelAddress = zone.PanelAddress,
                                NewState = zone.State
                            })
                        );
                }             
            }

            // A half-second pause per panel means the whole fill takes about 31.5 seconds.
            Thread.Sleep(500);
        });

        // Reached even when cancellation cut the build short, so Connect does not guarantee that
        // every panel was filled.
        monitoringState = EMonitoringState.Connect;
    }
}
