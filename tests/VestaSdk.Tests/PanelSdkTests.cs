/*
 * Drives PanelSdk against a StandInPanel and checks the events, messages, commands, reads and
 * archives it reports against what the panel holds. All PanelSdkTests share one ConnectedPanel
 * fixture, so a single connection and the panel's state carry over from test to test. For that
 * reason the tests work on separate device and zone addresses. EventsUntil and MessagesUntil wait
 * until a condition over everything gathered so far holds. ArchiveTests build a panel of their own
 * through ConnectedPanel.With, and ConnectionTests reach a panel over a socat pseudo-terminal or
 * find nobody answering.
 */
using System.Diagnostics;
using System.Text;
using PanelStandIn;
using TallaRen.Vesta.VestaSdk;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Event;
using TallaRen.Vesta.VestaSdk.Messages;

namespace VestaSdk.Tests;

/// <summary>
/// PanelSdk over TCP against one stand-in panel, shared by the tests of this class.
/// </summary>
public sealed class PanelSdkTests : IClassFixture<ConnectedPanel>
{
    /// <summary>
    /// The panel's address on the line; it ends each command frame the panel records, as the
    /// BlockZone test checks.
    /// </summary>
    private const int PanelAddress = 0x3F;
    private readonly ConnectedPanel link;

    public PanelSdkTests(ConnectedPanel link)
    {
        this.link = link;
    }

    [Fact]
    public void ConnectsOverTcpAndLoadsTheStatesOfThePanel()
    {
        Assert.True(link.Connected);
        var events = link.InitialEvents;
        Assert.Contains(events, e => e.Event is PanelEvent p && p.Serial == link.Panel.Serial);
        // Each initial status byte carries the state in its low five bits and the flags in its top
        // three, so 0xA3 gives state 3 and flags 0xA0. Last is used so that the latest of the
        // events for an address is the one that must match.
        foreach (var (kind, address, status) in link.InitialStatus)
        {
            if (kind == "Device")
            {
                var last = events.Select(e => e.Event).OfType<DeviceEvent>().Last(d => d.DeviceAddress == address);
                Assert.Equal((EDeviceState)(status & 0x1F), last.NewState);
                Assert.Equal((EDeviceFlag)(status & 0xE0), last.NewFlag);
            }
            else
            {
                var last = events.Select(e => e.Event).OfType<ZoneEvent>().Last(z => z.ZoneAddress == address);
                Assert.Equal((EZoneState)(status & 0x1F), last.NewState);
            }
        }
    }

    [Fact]
    public void ReportsStatesAndMessagesWhenThePanelChanges()
    {
        link.Panel.SetDeviceStatus(1, StandInPanel.DeviceAlarm);
        link.Panel.SetZoneStatus(1, StandInPanel.ZoneAlarm);

        // The panel summary must show one alarm and the Fire flag once device 1 and zone 1 are in
        // alarm.
        var events = link.EventsUntil(all =>
            all.Any(e => e.Event is DeviceEvent { DeviceAddress: 1, NewState: EDeviceState.Alarm }) &&
            all.Any(e => e.Event is ZoneEvent { ZoneAddress: 1, NewState: EZoneState.Alarm }) &&
            all.Any(e => e.Event is PanelEvent { AlarmCount: 1 } p && p.NewStates.HasFlag(EPanelState.Fire)));
        // OldState Ok shows the change was reported from the state device 1 held before.
        Assert.Contains(events, e => e.Event is DeviceEvent { DeviceAddress: 1, OldState: EDeviceState.Ok });

        var messages = link.MessagesUntil(all =>
            all.Any(m => m.Message is DeviceMessage { DeviceAddress: 1, State: EDeviceState.Alarm }) &&
            all.Any(m => m.Message is ZoneMessage { ZoneAddress: 1, State: EZoneState.Alarm }));
        // PanelAddress is formatted in decimal, so the text for device 1 begins with the device
        // word followed by 63.1.
        Assert.Contains(messages, m => m.Type == EMessageType.EvDeviceChange && m.Message.ToString()!.StartsWith($"Устройство {PanelAddress}.1"));
    }

    [Fact]
    public void ZoneCommandIsAppliedByThePanel()
    {
        Assert.True(link.Sdk.BlockZone(PanelAddress, 2));

        // The panel's zone state is checked right after the call, with no wait.
        Assert.Equal(StandInPanel.ZoneBlocked, link.Panel.Zone(2).Status);
        // The recorded frame holds the byte 8, the zone address 2 and the panel address.
        Assert.Equal(new byte[] { 8, 2, PanelAddress }, link.Panel.Commands.Last());
        link.EventsUntil(all => all.Any(e => e.Event is ZoneEvent { ZoneAddress: 2, NewState: EZoneState.Blocked }));
        link.MessagesUntil(all => all.Any(m => m.Message is SystemMessage { MessageType: ESystemMessageType.EvsysBlockZone }));
    }

    [Fact]
    public void DeviceCommandIsAppliedByThePanel()
    {
        Assert.True(link.Sdk.BlockDevice(PanelAddress, 3));

        Assert.Equal(StandInPanel.DeviceBlock, link.Panel.Device(3).Status);
        link.EventsUntil(all =>
            all.Any(e => e.Event is DeviceEvent { DeviceAddress: 3, NewState: EDeviceState.Block }) &&
            all.Any(e => e.Event is PanelEvent { BlockedCount: > 0 }));
    }

    [Fact]
    public void GlobalResetClearsEveryAlarmOfThePanel()
    {
        link.Panel.SetZoneStatus(3, StandInPanel.ZoneAlarm);
        link.EventsUntil(all => all.Any(e => e.Event is ZoneEvent { ZoneAddress: 3, NewState: EZoneState.Alarm }));

        Assert.True(link.Sdk.ResetAll());

        Assert.Equal(new byte[] { 0, 0, 0 }, link.Panel.Commands.Last());
        // Only the low five state bits are compared, so flags left on a zone do not matter.
        Assert.All(link.Panel.Zones, z => Assert.NotEqual(StandInPanel.ZoneAlarm, (byte)(z.Status & 0x1F)));
        link.EventsUntil(all =>
            all.Any(e => e.Event is ZoneEvent { ZoneAddress: 3, NewState: EZoneState.Ok }) &&
            all.Any(e => e.Event is PanelEvent { AlarmCount: 0 } p && !p.NewStates.HasFlag(EPanelState.Fire)));
    }

    [Fact]
    public void ReadsVersionsAndFormatsBySerial()
    {
        const uint absent = 12345678;

        var versions = link.Sdk.GetVersions(new List<uint> { link.Panel.Serial, absent }).ToList();

        Assert.Equal(2, versions.Count);
        Assert.Equal(link.Panel.Serial, versions[0].Id);
        Assert.Equal(link.Panel.Version, versions[0].Version);
        Assert.Equal(link.Panel.Format, versions[0].Format);
        // A serial nobody answers for still yields an entry, in request order, with version and
        // format zero.
        Assert.Equal((absent, 0u, 0u), versions[1]);
    }

    [Fact]
    public void ReadsDeviceSerialsAccessKeyAndThePanelRing()
    {
        var serials = link.Sdk.GetDeviceSerials(link.Panel.Serial).ToList();
        // The SDK lists serials in ascending order, so the panel's list is sorted before
        // comparing.
        Assert.Equal(link.Panel.Devices.Select(d => d.Serial).Order(), serials);

        // The key comes back as sixteen upper-case hex digits, zero-padded.
        Assert.Equal(link.Panel.AccessKey.ToString("X16"), link.Sdk.GetAccessKey(link.Panel.Serial));

        var ring = link.Sdk.CheckDuplicate();
        var panel = Assert.Single(ring);
        Assert.Equal(link.Panel.Serial, panel.Serial);
        // With a single panel the ring closes on itself, so the next serial is the panel's own.
        Assert.Equal(link.Panel.Serial, panel.NextSerial);
    }

    [Fact]
    public void LoadsElementNamesInCp1251()
    {
        link.Sdk.UpdateElementsName(PanelAddress);
        // Monitoring back in Connect marks the end of the name load; 60 is the limit passed to
        // EventsUntil.
        var events = link.EventsUntil(_ => link.Sdk.GetMonitoringState() == EMonitoringState.Connect, 60);
        link.Sdk.UpdateNamePanel(PanelAddress);
        // The panel's own name is loaded by a separate call, and its events are joined to those of
        // the elements.
        events.AddRange(link.EventsUntil(all => all.Any(e => e.Event is PanelEvent p && p.TextForLoaded.Length > 0)));

        foreach (var device in link.Panel.Devices)
            Assert.Contains(events, e => e.Event is DeviceEvent d && d.DeviceAddress == device.Address && d.TextForLoaded == device.Name);
        foreach (var zone in link.Panel.Zones)
            Assert.Contains(events, e => e.Event is ZoneEvent z && z.ZoneAddress == zone.Address && z.TextForLoaded == zone.Name);
        Assert.Contains(events, e => e.Event is PanelEvent p && p.TextForLoaded == link.Panel.Name);
    }

    [Fact]
    public void LoadsDeviceTypesAnalogValuesAndFirmware()
    {
        link.Sdk.StartCollectDeviceType(PanelAddress);
        var events = link.EventsUntil(_ => link.Sdk.GetMonitoringState() == EMonitoringState.Connect, 60);
        foreach (var device in link.Panel.Devices)
            Assert.Contains(events, e => e.Event is DeviceEvent d && d.DeviceAddress == device.Address &&
                                         d.DeviceType == (EPollerDeviceType)device.Type && d.Serial == device.Serial);

        var stand = link.Panel.Device(2);
        var analog = link.Sdk.GetAnalogValue(PanelAddress, 2);
        // Analog slot 1 of the panel's device is compared to the temperature and slot 2 to the
        // smoke level.
        Assert.Equal(stand.Analog[1], analog[EAnalogType.TEMPERATURE]);
        Assert.Equal(stand.Analog[2], analog[EAnalogType.SMOKELEVEL]);

        Assert.Equal((stand.Firmware, stand.Board), link.Sdk.GetFirmwareBoardVersionValue(PanelAddress, 2));
    }

    [Fact]
    public void SetsThePanelClock()
    {
        var time = new DateTime(2031, 2, 3, 4, 5, 6);

        Assert.True(link.Sdk.SetTime(time));

        // A 30-second window allows for the panel clock running on after it is set.
        Assert.InRange(link.Panel.Clock, time, time.AddSeconds(30));
    }

    [Fact]
    public void IgnoresAFrameWithABadChecksumAndTakesTheResentOne()
    {
        // The next events frame comes with the panel's serial altered and the checksum unchanged.
        link.Panel.CorruptEventFrames = 1;
        link.Panel.SetDeviceStatus(5, StandInPanel.DeviceAlarm);

        var events = link.EventsUntil(all => all.Any(e => e.Event is DeviceEvent { DeviceAddress: 5, NewState: EDeviceState.Alarm }) &&
                                             all.Any(e => e.Event is PanelEvent));

        // The counter back at zero shows the altered frame was sent, and every PanelEvent still
        // carrying the real serial shows it was not taken.
        Assert.Equal(0, link.Panel.CorruptEventFrames);
        Assert.All(events.Select(e => e.Event).OfType<PanelEvent>(), p => Assert.Equal(link.Panel.Serial, p.Serial));
    }

    [Fact]
    public void AppliesChangesSpanningSeveralFramesInTheirOrder()
    {
        // Seven changes of device 6 fill more than one events frame; the last one leaves it Ok.
        foreach (var status in new[] { StandInPanel.DeviceAlarm, StandInPanel.DeviceFireIp, StandInPanel.DeviceAlarm, StandInPanel.DeviceFireIp, StandInPanel.DeviceAlarm, StandInPanel.DeviceFireIp, StandInPanel.DeviceOk })
            link.Panel.SetDeviceStatus(6, status);

        link.EventsUntil(all =>
        {
            // Events with no NewState carry no state change and are skipped; a count of at least
            // seven with Ok as the last state means all seven arrived with the final one last.
            var changes = all.Select(e => e.Event).OfType<DeviceEvent>().Where(d => d.DeviceAddress == 6 && d.NewState != null).ToList();
            return changes.Count >= 7 && changes.Last().NewState == EDeviceState.Ok;
        }, 10);
    }
}

/// <summary>
/// Each test builds its own panel with a given archive through ConnectedPanel.With and disposes it
/// at the end.
/// </summary>
public sealed class ArchiveTests
{
    [Fact]
    public void ReadsTheNewestArchiveRecordsAcrossTheEndOfTheRing()
    {
        // 37 records in a ring of 32: the newest 10 sit in slots 4..0 and 31..27.
        using var link = ConnectedPanel.With(new StandInPanel(archiveCapacity: 32, archiveHistory: 37));
        // ArchiveNewest gives the panel's records in the order the SDK's list must match.
        var expected = link.Panel.ArchiveNewest(10);

        link.Sdk.StartLoadEvent(0x3F, 10);
        // StartLoadEvent only starts the read; the state returning to Connect marks its end, after
        // which GetArchiveMessages returns the records.
        link.WaitForState(EMonitoringState.Connect);
        var messages = link.Sdk.GetArchiveMessages();

        // Each record's element is a zone address, so every message is a ZoneMessage of
        // EvZoneChange.
        Assert.Equal(expected.Select(r => (int)r.Element), messages.Select(m => ((ZoneMessage)m.Item2).ZoneAddress));
        Assert.Equal(expected.Select(r => r.Time), messages.Select(m => m.Item2.DateTime));
        Assert.All(messages, m => Assert.Equal(EMessageType.EvZoneChange, m.Item1));
    }

    [Fact]
    public void ReadsTheArchiveOfTheLastDays()
    {
        // 20 zone records of the last 20 minutes, the rest of the ring empty.
        using var link = ConnectedPanel.With(new StandInPanel(archiveHistory: 20));
        var expected = link.Panel.ArchiveNewest(20);
        // A read by count first: the read by days must not be trimmed by it.
        link.Sdk.StartLoadEvent(0x3F, 3);
        link.WaitForState(EMonitoringState.Connect);
        Assert.Equal(3, link.Sdk.GetArchiveMessages().Count);

        // One day covers all 20 records of the last 20 minutes, so all of them are expected
        // despite the earlier read of 3.
        var messages = link.Sdk.GetEvents(0x3F, 1);

        Assert.Equal(expected.Select(r => (int)r.Element), messages.Select(m => ((ZoneMessage)m.Item2).ZoneAddress));
        Assert.Equal(expected.Select(r => r.Time), messages.Select(m => m.Item2.DateTime));
    }
}

public sealed class ConnectionTests
{
    [Fact]
    public void ConnectsOverASerialLine()
    {
        // Registers the code-page encodings, which .NET leaves out by default.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        using var panel = new StandInPanel();
        panel.Start();
        var folder = Directory.CreateTempSubdirectory("vesta-line-").FullName;
        var line = Path.Combine(folder, "panel");
        // socat creates a raw pseudo-terminal without echo, linked at the path line, and joins it
        // to the panel's TCP port; its output streams are redirected away from the test console.
        using var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={line} tcp:127.0.0.1:{panel.Port}")
        {
            RedirectStandardError = true,
            RedirectStandardOutput = true
        })!;
        try
        {
            // Collect is used here only to wait, with a limit of 20, until socat has created the
            // link.
            ConnectedPanel.Collect(() => new List<int>(), _ => File.Exists(line), 20);
            using var sdk = new PanelSdk();

            Assert.True(sdk.Initialize(line, 0x3F, new NullLogger()));

            var events = ConnectedPanel.Collect(() => sdk.GetEvents(), _ => sdk.GetMonitoringState() == EMonitoringState.Connect, 90);
            Assert.Contains(events, e => e.Item2 is PanelEvent p && p.Serial == panel.Serial);
            // Every device of the panel must have reported a state at least once.
            Assert.Equal(panel.Devices.Count, events.Select(e => e.Item2).OfType<DeviceEvent>().Where(d => d.NewState != null).Select(d => d.DeviceAddress).Distinct().Count());
            Assert.True(sdk.AutoOffZone(0x3F, 1));
            Assert.Equal(StandInPanel.ZoneAutoOff, panel.Zone(1).Status);
        }
        finally
        {
            // socat is stopped and the folder removed even when an assertion fails.
            socat.Kill();
            socat.WaitForExit(5000);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void InitializeReportsFalseWhenNobodyAnswers()
    {
        // FreePort gives a port no one listens on, so the TCP start finds nobody.
        using (var sdk = new PanelSdk())
            Assert.False(sdk.InitializeTCP("127.0.0.1", ConnectedPanel.FreePort(), 0x3F, new NullLogger()));

        // A path under the temp folder with a fresh GUID names no line.
        using (var sdk = new PanelSdk())
            Assert.False(sdk.Initialize(Path.Combine(Path.GetTempPath(), "vesta-no-line-" + Guid.NewGuid()), 0x3F, new NullLogger()));
    }
}
