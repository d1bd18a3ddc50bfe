/*
 * Turns raw panel byte messages into device records and events. Each parser drops the first byte
 * and cuts the rest into fixed-size records: 3 bytes for state, analog values and board/firmware,
 * 23 for text and 8 for type/serial. Each record is matched by address to the panel's `Devices`
 * list, and a new `Device` is added when no match exists. Parsers that report changes return event
 * tuples. `UpdateAnalogValue` and `UpdateFirmwareBoardVersionValue` also clear the panel's
 * `WaitResponse` flag when the awaited address answers. `UpdateUnknownDeviceInfo` fills
 * `panel.Data`, which `GetSerials` later reads.
 */
using System.Text;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Event;
using TallaRen.Vesta.VestaSdk.Messages;

namespace TallaRen.Vesta.VestaSdk.Elements.Helper;

internal static class DeviceHelper
{
    /// <summary>
    /// Reads 3-byte records of address, panel address and state byte. The low five bits of the
    /// state byte are the state, and the top three bits are the flag. Each record yields a device
    /// event and an analog-signal event.
    /// </summary>
    public static List<(EEventType, Event.Event, List<Message>)> ParseDeviceState(Panel panel, List<byte> messages, ILogger logger)
    {
        // The first byte is dropped before splitting. A trailing group of one or two bytes is
        // skipped below.
        var lc = messages.GetRange(1, messages.Count - 1).Split(3);
        var i = new List<(EEventType, Event.Event, List<Message>)>();

        foreach (var x in lc)
        {
            var enumerable = x.ToList();
            if (enumerable.Count < 3)
                continue;

            var device = panel.Devices.FirstOrDefault(it => it.Address == enumerable[0]);
            if (device == null)
            {
                // An unknown address whose low five bits are all set (0x1F) is ignored rather than
                // registered.
                if ((enumerable[2] & 0x1F) == 0x1F)
                    continue;

                device = new Device { Address = enumerable[0], PanelAddress = enumerable[1] };
                panel.Devices.Add(device);
            }

            var deviceEvent = new DeviceEvent
            {
                PanelAddress = panel.Address,
                DeviceAddress = device.Address,
                OldState = device.State,
                NewState = device.State = Enum.IsDefined(typeof(EDeviceState), enumerable[2] & 0x1F) ? (EDeviceState)(enumerable[2] & 0x1F) : (EDeviceState)666,
                OldFlag = device.Flag,
                NewFlag = device.Flag = (EDeviceFlag)(enumerable[2] & 0xE0),
                TextForLoaded = device.TextForLoaded,
                Serial = device.Serial,
                DeviceType = device.DeviceType,
            };

            logger.Info($"DeviceEvent: device {deviceEvent.PanelAddress}.{deviceEvent.DeviceAddress} oldState {deviceEvent.OldState} {deviceEvent.OldFlag}, newState {deviceEvent.NewState} {deviceEvent.NewFlag}");

            // A `DeviceMessage` is produced only when a previous value existed and differs. A
            // freshly created device has no old state or flag, so it yields no message.
            var newMessages =
            (deviceEvent.OldState.HasValue && deviceEvent.OldState != deviceEvent.NewState) || (deviceEvent.OldFlag.HasValue && deviceEvent.OldFlag != deviceEvent.NewFlag)
                ? new List<Message> { new DeviceMessage(DateTime.Now, device) }
                : new List<Message>();


            i.Add((EEventType.Device, deviceEvent, newMessages));

            var analogSignalEvent = new AnalogSignalEvent
            {
                PanelAddress = panel.Address,
                DeviceAddress = device.Address,
                AnalogSignals = device.AnalogSignals
            };
            i.Add((EEventType.AnalogSignal, analogSignalEvent, new List<Message>()));
        }

        return i;
    }

    /// <summary>
    /// Returns true when bit `bitCount` of byte `3 + index` is set and no device has the matching
    /// address. For example, index 1 and bit 2 test `message[4]` bit 2 and address 8*1+2+1 = 11.
    /// </summary>
    public static bool IsDeviceExits(Panel panel, IReadOnlyList<byte> message, int index, int bitCount)
    {
        return (message[3 + index] & (1 << bitCount)) > 0 && panel.Devices.Find(item => item.Address == (byte)((8 * index) + bitCount + 1)) == null;
    }

    /// <summary>
    /// Uses the same address formula as `IsDeviceExits`, so a check followed by a call adds exactly
    /// the device that was tested.
    /// </summary>
    public static (EEventType, Event.Event) AddDevice(Panel panel, int index, int bitCount)
    {
        var device = new Device { Address = (byte)((8 * index) + bitCount + 1), PanelAddress = panel.Address };
        panel.Devices.Add(device);
        return (EEventType.Device, new DeviceEvent { PanelAddress = panel.Address, DeviceAddress = device.Address });
    }

    /// <summary>
    /// Groups consecutive elements by position: index / count. For example, 7 items with count 3
    /// give groups of 3, 3 and 1.
    /// </summary>
    public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, int count)
    {
        return source.Select((x, y) => new { Index = y, Value = x }).GroupBy(x => x.Index / count).Select(x => x.Select(y => y.Value));
    }

    public static IEnumerable<(EEventType, Event.Event)> UpdateAnalogValue(Panel panel, List<byte> message)
    {
        var newEvents = new List<(EEventType, Event.Event)>();

        // Each 3-byte record is address, analog type and value. The value overwrites any earlier
        // reading of that type.
        message.GetRange(1, message.Count - 1).Chunk(3).ToList().ForEach(item =>
        {
            if (item.Length < 3)
                return;

            var device = panel.Devices.FirstOrDefault(it => it.Address == item[0]);
            if (device == null)
            {
                device = new Device { Address = item[0], PanelAddress = panel.Address };
                panel.Devices.Add(device);
            }
            device.AnalogSignals[(EAnalogType)item[1]] = item[2];

            newEvents.Add((EEventType.AnalogSignal, CreateAnalogSignalEvent(panel, device)));

            // A reply from the address the panel is waiting on ends the wait.
            if (panel.WaitResponseAddress == device.Address)
            {
                panel.WaitResponse = false;
                panel.WaitResponseAddress = 0;
            }
        });

        return newEvents;
    }

    public static void UpdateFirmwareBoardVersionValue(Panel panel, List<byte> message)
    {
        message.GetRange(1, message.Count - 1).Chunk(3).ToList().ForEach(item =>
        {
            if (item.Length < 3)
                return;

            var device = panel.Devices.FirstOrDefault(it => it.Address == item[0]);
            if (device == null)
            {
                device = new Device { Address = item[0], PanelAddress = panel.Address };
                panel.Devices.Add(device);
            }

            // Within each record, byte 1 is the board version and byte 2 is the firmware.
            device.BoardVersion = item[1];
            device.Firmware = item[2];

            if (panel.WaitResponseAddress == device.Address)
            {
                panel.WaitResponse = false;
                panel.WaitResponseAddress = 0;
            }
        });
    }

    public static IEnumerable<(EEventType, Event.Event)> ParseText(Panel panel, List<byte> message)
    {
        var newEvents = new List<(EEventType, Event.Event)>();

        // Each record is up to 23 bytes: an address, one skipped byte, then text. Embedded null
        // characters are removed, so fixed-width padding does not reach `TextForLoaded`.
        message.GetRange(1, message.Count - 1).Chunk(23).ToList().ForEach(item =>
        {
            if (item.Length < 2)
                return;
            var device = panel.Devices.FirstOrDefault(it => it.Address == item[0]);
            if (device == null)
            {
                device = new Device { Address = item[0], PanelAddress = panel.Address };
                panel.Devices.Add(device);
            }
            device.TextForLoaded = Encoding.GetEncoding(1251).GetString(item, 2, item.Length - 2).Replace("\0", string.Empty);

            newEvents.Add((EEventType.Device, CreateDeviceEvent(panel, device)));
        });

        return newEvents;
    }

    public static IEnumerable<(EEventType, Event.Event)> UpdateDeiceType(Panel panel, List<byte> message)
    {
        var newEvents = new List<(EEventType, Event.Event)>();
        message.GetRange(1, message.Count - 1).Chunk(8).ToList().ForEach(item =>
        {
            // Records need 7 of their 8 bytes. The eighth byte is never read.
            if (item.Length < 7)
                return;
            var device = panel.Devices.FirstOrDefault(it => it.Address == item[0]);
            if (device == null)
            {
                device = new Device { Address = item[0], PanelAddress = panel.Address };
                panel.Devices.Add(device);
            }

            // A type byte not defined in `EPollerDeviceType` becomes 0.
            device.DeviceType = (EPollerDeviceType)(Enum.IsDefined(typeof(EPollerDeviceType), item[1]) ? item[1] : 0);
            // Bytes 2 to 4 form a little-endian 24-bit serial. For example, 0x01, 0x02, 0x03 gives
            // 0x030201.
            device.Serial = (uint)((item[4] << 16) | (item[3] << 8) | (item[2]));
            device.BoardVersion = item[5];
            device.Firmware = item[6];

            newEvents.Add((EEventType.Device, CreateDeviceEvent(panel, device)));
        });

        return newEvents;
    }

    /// <summary>
    /// Old and new values are identical, so the event reports current data rather than a change.
    /// </summary>
    private static DeviceEvent CreateDeviceEvent(Panel panel, Device device)
    {
        return new DeviceEvent
        {
            PanelAddress = panel.Address,
            DeviceAddress = device.Address,
            OldState = device.State,
            NewState = device.State,
            OldFlag = device.Flag,
            NewFlag = device.Flag,
            TextForLoaded = device.TextForLoaded,
            DeviceType = device.DeviceType,
            Serial = device.Serial
        };
    }

    private static AnalogSignalEvent CreateAnalogSignalEvent(Panel panel, Device device)
    {
        return new AnalogSignalEvent
        {
            PanelAddress = panel.Address,
            DeviceAddress = device.Address,
            AnalogSignals = device.AnalogSignals
        };
    }

    /// <summary>
    /// Bytes 5 and 6 give a little-endian start offset. For example, 0x10 and 0x02 give 528. The
    /// bytes from index 7 onward are written to `panel.Data` from that offset, and writes that fall
    /// outside the array are skipped. `panel.Memory` ends one past the last position written.
    /// </summary>
    public static void UpdateUnknownDeviceInfo(Panel panel, List<byte> message)
    {
        if (message.Count < 7)
            return;

        panel.Memory = message[5] | (message[6] << 8);
        var dataSize = panel.Data.Count();

        message.GetRange(7, message.Count - 7).GetRange(0, message.Count - 7).ForEach(it =>
        {
            if (panel.Memory >= 0 && panel.Memory < dataSize)
                panel.Data[panel.Memory] = it;
            panel.Memory++;
        });
    }

    public static IEnumerable<uint> GetSerials(Panel panel)
    {
        // Reads `Data` in 4-byte slots and builds a little-endian serial from the first three
        // bytes. The fourth byte is ignored, zero serials are dropped, and the result is sorted
        // ascending.
        var readSerial = panel.Data.Chunk(4).Where(bytes => bytes.Length >= 3).Select(bytes => bytes[0] | (uint)(bytes[1] << 8) | (uint)(bytes[2] << 16)).Where(serial => serial != 0).ToList();
        readSerial.Sort();

        return readSerial;
    }
}
