using System.Text;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Event;
using TallaRen.Vesta.VestaSdk.Messages;

namespace TallaRen.Vesta.VestaSdk.Elements.Helper;

/// <summary>
/// Zone counterpart of DeviceHelper: zone state records, zone names and the zone presence bitmap.
/// </summary>
internal static class ZoneHelper
{
    public static List<(EEventType, Event.Event, List<Message>)> ParseZoneState(Panel panel, List<byte> messages, ILogger logger)
    {
        // Byte 0 is the block kind; the rest is 3-byte records of zone address, panel address and
        // status. The status holds the state in its low five bits and the defect flag in bit 7.
        var result = new List<(EEventType, Event.Event, List<Message>)>();

        foreach (var record in messages.GetRange(1, messages.Count - 1).Split(3))
        {
            var item = record.ToList();
            if (item.Count < 3)
                continue;

            var zone = panel.Zones.FirstOrDefault(it => it.Address == item[0]);
            if (zone == null)
            {
                if ((item[2] & 0x1F) == 0x1F)
                    continue;

                zone = new Zone { Address = item[0], PanelAddress = item[1] };
                panel.Zones.Add(zone);
            }

            var oldState = zone.State;
            var oldDefect = zone.IsDefect;
            zone.State = Enum.IsDefined(typeof(EZoneState), item[2] & 0x1F) ? (EZoneState)(item[2] & 0x1F) : EZoneState.UnknownState;
            zone.IsDefect = (item[2] & 0x80) != 0;

            var zoneEvent = new ZoneEvent
            {
                PanelAddress = panel.Address,
                ZoneAddress = zone.Address,
                OldState = oldState,
                NewState = zone.State,
                IsDefect = zone.IsDefect,
                Parameter = zone.Parameter,
                TextForLoaded = zone.TextForLoaded
            };

            logger.Info($"ZoneEvent: zone {zoneEvent.PanelAddress}.{zoneEvent.ZoneAddress} oldState {oldState}, newState {zoneEvent.NewState} defect {zoneEvent.IsDefect}");

            // As for devices, the first report of a zone gives an event but no message.
            var newMessages = oldState.HasValue && (oldState != zone.State || oldDefect != zone.IsDefect)
                ? new List<Message> { new ZoneMessage(DateTime.Now, zone.PanelAddress, zone.Address, zone.State.Value, zone.IsDefect) }
                : new List<Message>();

            result.Add((EEventType.Zone, zoneEvent, newMessages));
        }

        return result;
    }

    public static IEnumerable<(EEventType, Event.Event)> ParseText(Panel panel, List<byte> message)
    {
        var newEvents = new List<(EEventType, Event.Event)>();

        // 23-byte records: zone address, one skipped byte, then up to 21 bytes of cp1251 text.
        message.GetRange(1, message.Count - 1).Chunk(23).ToList().ForEach(item =>
        {
            if (item.Length < 2)
                return;
            var zone = panel.Zones.FirstOrDefault(it => it.Address == item[0]);
            if (zone == null)
            {
                zone = new Zone { Address = item[0], PanelAddress = panel.Address };
                panel.Zones.Add(zone);
            }
            zone.TextForLoaded = Encoding.GetEncoding(1251).GetString(item, 2, item.Length - 2).Replace("\0", string.Empty);

            newEvents.Add((EEventType.Zone, new ZoneEvent
            {
                PanelAddress = panel.Address,
                ZoneAddress = zone.Address,
                OldState = zone.State,
                NewState = zone.State,
                IsDefect = zone.IsDefect,
                Parameter = zone.Parameter,
                TextForLoaded = zone.TextForLoaded
            }));
        });

        return newEvents;
    }

    /// <summary>
    /// Same bitmap rule as DeviceHelper.IsDeviceExits: index 2 and bit 5 give zone 22.
    /// </summary>
    public static bool IsZoneExits(Panel panel, IReadOnlyList<byte> message, int index, int bitCount)
    {
        return (message[3 + index] & (1 << bitCount)) > 0 && panel.Zones.Find(item => item.Address == (byte)((8 * index) + bitCount + 1)) == null;
    }

    public static (EEventType, Event.Event) AddZone(Panel panel, int index, int bitCount)
    {
        var zone = new Zone { Address = (byte)((8 * index) + bitCount + 1), PanelAddress = panel.Address };
        panel.Zones.Add(zone);
        return (EEventType.Zone, new ZoneEvent { PanelAddress = panel.Address, ZoneAddress = zone.Address });
    }
}
