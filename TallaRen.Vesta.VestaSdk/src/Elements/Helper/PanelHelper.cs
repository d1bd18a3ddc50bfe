/*
 * Turns raw byte packets from a fire-alarm controller into panel events and journal messages, and
 * builds and sends the request packets that ask panels for configuration, statuses, names and
 * types. The Parse methods decode a reply: they update the shared Panel objects in place and
 * return events built by CreateEvent. CreateEvent copies the panel's current values into both the
 * Old and New fields, so callers must take the snapshot before they write new values to the panel.
 * The Get/Update senders send one packet through ICommander and throw SdkException unless the
 * reply equals CommandHelper.PackageResponse(address). They then set waitResponse,
 * needRequestCount and the per-panel WaitResponse flags, so the caller knows how many answers to
 * wait for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TallaRen.Vesta.VestaSdk.Event;
using TallaRen.Vesta.VestaSdk.Messages;

namespace TallaRen.Vesta.VestaSdk.Elements.Helper;

internal static class PanelHelper
{
    /// <summary>
    /// Size at which GetConfig stops adding panels to one request packet; it is checked only after
    /// a whole panel is added, so a packet can run up to 7 bytes past it.
    /// </summary>
    private const byte MaxPackageLength = 120;
    
    /// <summary>
    /// Skips the first byte and decodes each record into a panel event. Each record needs at least
    /// 18 bytes, because offsets up to 17 are read. Every returned tuple shares the same messages
    /// list, so all system messages found in the packet appear with each event.
    /// </summary>
    public static List<(EEventType, Event.Event , List<Message>)> ParsePanelEvent(Panel panel, List<byte> mess, ILogger logger)
    {
        var bytes = mess.GetRange(1, mess.Count - 1).Split(18);
        
        var newEvents = new List<(EEventType, Event.Event, List<Message>)>();

        var messages = new List<Message>();
        // Uses the panel state from before this packet; if the panel was marked as not connected,
        // a PanelMessage with value 0 is queued once, before any record is read.
        if (panel.States.HasFlag(State.EPanelState.NotConnect))
        {
            messages.Add(new PanelMessage(DateTime.Now, panel.Address, 0));
        }
        
        foreach (var item in bytes)
        {
            var eventDevice = PanelHelper.CreateEvent(panel);
            var list = item.ToList();
            // The 16-bit state is little-endian: bytes 0x05, 0x01 at offsets 8 and 9 give 0x0105.
            var state = (State.EPanelState)(list[8] | list[9] << 8);

            // Compares one flag of the new state with the panel's stored state. It emits the "off"
            // message when the flag clears and the "on" message when it sets, and nothing when the
            // flag is unchanged. It stays silent while the serial is still 0 or the panel is
            // flagged NotConnect, so the first read does not produce a burst of messages.
            void CheckNewState(State.EPanelState panelState, ESystemMessageType messageTypeOff,
                ESystemMessageType messageTypeOn)
            {
                if (panel.Serial == 0 || panel.States.HasFlag(State.EPanelState.NotConnect))
                {
                    return;
                }

                if (!state.HasFlag(panelState) && panel.States.HasFlag(panelState))
                {
                    messages.Add(new SystemMessage(DateTime.Now, panel.Address, messageTypeOff, string.Empty));
                }
                else if (state.HasFlag(panelState) && !panel.States.HasFlag(panelState))
                {
                    messages.Add(new SystemMessage(DateTime.Now, panel.Address, messageTypeOn, string.Empty));
                }
            }
            
            // проверяем состояния шлейфов
            CheckNewState(State.EPanelState.ShortCircuitLine1, ESystemMessageType.EvsysL1KzOff, ESystemMessageType.EvsysL1KzOn);
            // All comparisons must run before panel.States is overwritten below; otherwise no
            // change would ever be seen.
            CheckNewState(State.EPanelState.ShortCircuitLine2, ESystemMessageType.EvsysL2KzOff, ESystemMessageType.EvsysL2KzOn);
            CheckNewState(State.EPanelState.BreakLine, ESystemMessageType.EvsysL12BreakOff, ESystemMessageType.EvsysL12BreakOn);
            CheckNewState(State.EPanelState.LeakeLine, ESystemMessageType.EvsysL12LeakOff, ESystemMessageType.EvsysL12LeakOn);
            CheckNewState(State.EPanelState.NotConnectRS1, ESystemMessageType.EvsysRS1FailOff, ESystemMessageType.EvsysRS1FailOn);
            CheckNewState(State.EPanelState.NotConnectRS2, ESystemMessageType.EvsysRS2FailOff, ESystemMessageType.EvsysRS2FailOn);
            // For the power and RS485 loop flags, the order of the two message types passed here
            // is reversed compared with the line flags above, so a set flag produces the
            // first-named message.
            CheckNewState(State.EPanelState.LostMainPower, ESystemMessageType.EvsysPowerMainOn, ESystemMessageType.EvsysPowerMainOff);
            CheckNewState(State.EPanelState.LostReservPower, ESystemMessageType.EvsysPowerAuxOn, ESystemMessageType.EvsysPowerAuxOff);
            CheckNewState(State.EPanelState.BreakRS, ESystemMessageType.EvsysRS485LoopOk, ESystemMessageType.EvsysRS485LoopBreak);

            // From here on the panel holds this record's values, so a later record in the same
            // packet is compared against this one instead of the state from before the packet.
            eventDevice.NewStates = panel.States = state;
            
            // The serial is 24-bit little-endian from offsets 15 to 17: bytes 0x40, 0x42, 0x0F
            // give 0x0F4240 = 1000000.
            eventDevice.Serial = panel.Serial = (uint)(list[15] | list[16] << 8 | list[17] << 16);
            // The alarm, defect and blocked counters are 16-bit little-endian pairs at offsets
            // 2–3, 4–5 and 6–7.
            eventDevice.AlarmCount = panel.AlarmCount = (list[2] | list[3] << 8);
            eventDevice.DefectCount = panel.DefectCount = (list[4] | list[5] << 8);
            eventDevice.BlockedCount = panel.BlockedCount = (list[6] | list[7] << 8);
            
            // Panels whose serial is below this threshold get PanelLoading set; it is never
            // cleared here.
            if (panel.Serial < 10300000)
            {
                panel.PanelLoading = true;
            }
            
            logger.Debug($"{nameof(PanelEvent)}: {nameof(panel)} {eventDevice.Address} State {string.Join(",",eventDevice.NewStates)} {nameof(eventDevice.AlarmCount)} {eventDevice.AlarmCount}, {nameof(eventDevice.DefectCount)} {eventDevice.DefectCount}, {nameof(eventDevice.BlockedCount)} {eventDevice.BlockedCount}");
            newEvents.Add((EEventType.Panel, eventDevice, messages));
        }

        return newEvents;
    }
    
    /// <summary>
    /// Skips the first byte and reads the rest as 3-byte records: a command code followed by two
    /// bytes that become the message text. Codes other than the listed ones (1, 2 and anything
    /// above 16) are ignored. The returned Event is a blank instance, not a snapshot of the panel.
    /// </summary>
    public static (EEventType, Event.Event, List<Message>) ParsePanelCommand(Panel panel, List<byte> mess, ILogger logger)
    {
        var messages = new List<Message>();

        // Text is empty when byte 1 is zero; otherwise it is "byte2.byte1", so record [8, 5, 2]
        // becomes a zone-block message with text "2.5".
        void AddMessage(ESystemMessageType type, IReadOnlyList<byte>  enumerable)
        {
            messages.Add(new SystemMessage(DateTime.Now, panel.Address, type, enumerable[1] == 0 ? string.Empty : $"{enumerable[2]}.{enumerable[1]}"));
        }
        
        var list = mess.GetRange(1, mess.Count - 1).Split(3).ToList();
        foreach (var command in list.Select(command => command.ToList()))
        {
            switch (command[0])
            {
                case 0:
                    AddMessage(ESystemMessageType.EvsysResetAlarm, command);
                    break;
                case 3:
                    AddMessage(ESystemMessageType.EvsysAutoOn, command);
                    break;
                case 4:
                    AddMessage(ESystemMessageType.EvsysAutoOff, command);
                    break;
                case 5:
                    AddMessage(ESystemMessageType.EvsysStartWithDelay, command);
                    break;
                case 6:
                    AddMessage(ESystemMessageType.EvsysStartWithoutDelay, command);
                    break;
                case 7:
                    AddMessage(ESystemMessageType.EvsysStop, command);
                    break;
                case 8:
                    AddMessage(ESystemMessageType.EvsysBlockZone, command);
                    break;
                case 9:
                    AddMessage(ESystemMessageType.EvsysUnblockZone, command);
                    break;
                case 10:
                    AddMessage(ESystemMessageType.EvsysBlockDevice, command);
                    break;
                case 11:
                    AddMessage(ESystemMessageType.EvsysUnblockDevice, command);
                    break;
                case 12:
                    AddMessage(ESystemMessageType.EvsysStopSound, command);
                    break;
                case 13:
                    AddMessage(ESystemMessageType.EvsysStopSmoke, command);
                    break;
                case 14:
                    AddMessage(ESystemMessageType.EvsysResetDevice, command);
                    break;
                case 15:
                    AddMessage(ESystemMessageType.EvsysStartTest, command);
                    break;
                case 16:
                    AddMessage(ESystemMessageType.EvsysStopTest, command);
                    break;
            }
        }

        return (EEventType.Panel, new Event.Event(), messages);
    }
    
    /// <summary>
    /// Each byte in messages is a code that sets or clears one panel flag. The new value is written
    /// to both the panel and the event's New field, while the Old fields keep the values from
    /// before, taken in CreateEvent. When a flag's code appears more than once, the last one wins.
    /// Codes without a case (10–14 and above 18) are ignored. Exactly one event is always returned.
    /// </summary>
    public static IEnumerable<(EEventType, Event.Event)> ParsePanelMessage(Panel panel, List<byte> messages, ILogger logger)
    {
        var newEvents = new List<(EEventType, Event.Event)>();
        var eventPanel = PanelHelper.CreateEvent(panel);
        eventPanel.Serial = panel.Serial;
        newEvents.Add((EEventType.Panel, eventPanel));
        
        foreach (var message in messages)
        {
            switch (message)
            {
                case 1:
                    panel.IsLossMainPower = eventPanel.IsLossMainPowerNew = true;
                    break;
                case 2:
                    panel.IsLossMainPower = eventPanel.IsLossMainPowerNew = false;
                    break;
                case 3:
                    panel.IsLossReservePower = eventPanel.IsLossReservePowerNew = true;
                    break;
                case 4:
                    panel.IsLossReservePower = eventPanel.IsLossReservePowerNew = false;
                    break;
                case 5:
                    panel.IsAccessLevel2 = eventPanel.IsAccessLevel2New = true;
                    break;
                case 6:
                    panel.IsAccessLevel2 = eventPanel.IsAccessLevel2New = false;
                    break;
                case 7:
                    panel.IsWriteConfig = eventPanel.IsWriteConfigNew = true;
                    break;
                case 8:
                    panel.IsWriteConfig = eventPanel.IsWriteConfigNew = false;
                    break;
                case 9:
                    // Code 9 can only set this flag; no code in this switch clears it.
                    panel.IsConfigHasError = eventPanel.IsConfigHasError = true;
                    break;
                case 15:
                    panel.IsLossConnectRS1 = eventPanel.IsLossConnectRS1New = true;
                    break;
                case 16:
                    panel.IsLossConnectRS1 = eventPanel.IsLossConnectRS1New = false;
                    break;
                case 17:
                    panel.IsLossConnectRS2 = eventPanel.IsLossConnectRS2New = true;
                    break;
                case 18:
                    panel.IsLossConnectRS2 = eventPanel.IsLossConnectRS2New = false;
                    break;
            }
        }
        
        logger.Debug($"{nameof(PanelMessage)}: {nameof(panel)} {eventPanel.Address} IsLossMainPower {eventPanel.IsLossMainPowerNew} IsLossReservePower {eventPanel.IsLossReservePowerNew} IsAccessLevel2 {eventPanel.IsAccessLevel2New} IsWriteConfig {eventPanel.IsWriteConfigNew} {nameof(eventPanel.IsConfigHasError)} {eventPanel.IsConfigHasError} IsLossConnectRS1 {eventPanel.IsLossConnectRS1New} IsLossConnectRS2 {eventPanel.IsLossConnectRS2New} PowerOn {eventPanel.PowerOnNew}");
        return newEvents;
    }
    
    /// <summary>
    /// Returns the last event index and the event count, each a little-endian 16-bit value at
    /// offsets 4–5 and 6–7.
    /// </summary>
    public static (int, int) GetEventInfo(IReadOnlyList<byte> message)
    {
        var lastEvent = (message[4] | message[5] << 8);
        var countEvent = (message[6] | message[7] << 8);
        return (lastEvent, countEvent);
    }
    
    /// <summary>
    /// Skips a 3-byte header and reads 16-byte journal records. Each recognised record moves
    /// lastRequestEvent back by one, wrapping below 0 to maxEventCount. Reading stops at the first
    /// record whose index equals lastReadEvent. Example: lastRequestEvent 3 and lastReadEvent 1
    /// give index 2 for the first record, which is kept, and 1 for the second, which stops the
    /// scan. The adjusted counter is local and is not passed back to the caller.
    /// </summary>
    public static (IEnumerable<(EMessageType, Message)>, bool) ParseMessages(List<byte> messages, int lastReadEvent, int lastRequestEvent, int maxEventCount, ILogger logger)
    {
        var commands = messages.GetRange(3, messages.Count - 3).Split(16).ToList();
        var paneMessages = new List<(EMessageType, Message)>();
        var isOk = true;
        var reachedLastRead = false;
        
        commands.ForEach(item =>
        {
            
            if (reachedLastRead)
            {
                return;
            }

            var list = item.ToList();
            var dateTime = VestaSdk.Helper.GetDateTime(list);
            // Only the low 6 bits carry the record type; the upper two bits of byte 4 are masked
            // off.
            var eventType = (EMessageType)(list[4] & 0x3F); //Тип события
            var deviceIndex = list[6]; //Номер устройства
            // Only system, device, zone and panel records are decoded into their own message
            // types; the other known types keep just the time and device index.
            var (message, type) = eventType switch
            {
                EMessageType.EvSystemChange => (new SystemMessage(dateTime, deviceIndex, list), EMessageType.EvSystemChange),
                EMessageType.EvDeviceChange => (new DeviceMessage(dateTime, deviceIndex, list), EMessageType.EvDeviceChange),
                EMessageType.EvLineChange => (new Message(dateTime, deviceIndex), EMessageType.EvLineChange),
                EMessageType.EvPn3232Change => (new Message(dateTime, deviceIndex), EMessageType.EvPn3232Change),
                EMessageType.EvIbutton => (new Message(dateTime, deviceIndex), EMessageType.EvIbutton),
                EMessageType.EvZoneChange => (new ZoneMessage(dateTime, deviceIndex, list), EMessageType.EvZoneChange),
                EMessageType.EvDefenceChange => (new Message(dateTime, deviceIndex), EMessageType.EvDefenceChange),
                EMessageType.EvAnalogChange => (new Message(dateTime, deviceIndex), EMessageType.EvAnalogChange),
                EMessageType.EvPanelChange => (new PanelMessage(dateTime, deviceIndex, list), EMessageType.EvPanelChange),
                EMessageType.EvDevcfgChange => (new Message(dateTime, deviceIndex), EMessageType.EvDevcfgChange),
                _ => (new Message(dateTime, deviceIndex), EMessageType.None),
            };
            // An unknown type leaves the index counter untouched and sets isOk to false, but the
            // scan still goes on to the remaining records.
            if (type != EMessageType.None)
            {
                lastRequestEvent = lastRequestEvent - 1 < 0 ? maxEventCount : lastRequestEvent - 1;
                if (lastReadEvent == lastRequestEvent)
                {
                    // Records from here on were already read, so the remaining records are skipped.
                    reachedLastRead = true;
                    return;
                }
                
                paneMessages.Add((type, message));
                logger.Info($"Event: {lastRequestEvent} {paneMessages.Last().Item2.DateTime}, {paneMessages.Last().Item2}");
            }
            else
            {
                isOk = false;
            }
        });
        return (paneMessages, isOk);
    }
    
    /// <summary>
    /// Byte 1 picks the config kind: 0 for devices and 1 for zones. For each of the first Count − 3
    /// positions, 8 slots are checked, so a 7-byte message gives 4 × 8 = 32 checks. Setting
    /// DeviceLoaded or ZoneLoaded is what makes GetConfig stop asking for that part. Any other kind
    /// returns no events and sets no flag.
    /// </summary>
    public static IEnumerable<(EEventType, Event.Event)> ParsePanelConfig(Panel panel, IReadOnlyList<byte> message, ILogger logger)
    {
        var newEvents = new List<(EEventType, Event.Event)>();
        var type = message[1];
        switch (type)
        {
            case 0: //DeviceConfiguration
                for (var panelIndex = 0; panelIndex < message.Count - 3; panelIndex++)
                {
                    for (var device = 0; device < 8; device++)
                    {
                        if (DeviceHelper.IsDeviceExits(panel, message, panelIndex, device))
                        {
                            newEvents.Add(DeviceHelper.AddDevice(panel, panelIndex, device));
                        }
                    }
                }

                panel.DeviceLoaded = true;
                logger.Debug($"Device config panel {panel.Address}");
                break;
            case 1: //ZoneConfiguration
                for (var panelIndex = 0; panelIndex < message.Count - 3; panelIndex++)
                {
                    for (var zone = 0; zone < 8; zone++)
                    {
                        if (ZoneHelper.IsZoneExits(panel, message, panelIndex, zone))
                        {
                            newEvents.Add(ZoneHelper.AddZone(panel, panelIndex, zone));
                        }
                    }
                }

                panel.ZoneLoaded = true;
                logger.Debug($"Zone config panel {panel.Address}");
                break;
        }

        return newEvents;
    }
    
    /// <summary>
    /// Builds one packet of 4-byte requests [4, 20, panel address, 0 for devices or 1 for zones]
    /// for each panel part not yet loaded. It starts at the first panel, so panels must not be
    /// empty. needRequestCount is set to the number of panels still missing any part, because each
    /// such panel is expected to answer.
    /// </summary>
    public static void GetConfig(List<Panel> panels, byte address, ICommander serialCommander, ref byte eventByte, ref bool waitResponse, ref int needRequestCount)
    {
        var message = new List<byte>();
        var i = 0;
        var countPanelNotStamp = 0;
        do
        {
            if (!panels[i].DeviceLoaded)
            {
                message.AddRange(new List<byte>
                {
                    4,
                    20,
                    panels[i].Address, 
                    0
                });
                panels[i].WaitResponse = true;
            }

            if (!panels[i].ZoneLoaded)
            {
                message.AddRange(new List<byte>
                {
                    4,
                    20,
                    panels[i].Address,
                    1
                });
                panels[i].WaitResponse = true;
            }

            // A panel missing both parts adds 8 bytes but counts only once.
            if (!panels[i].DeviceLoaded || !panels[i].ZoneLoaded)
            {
                countPanelNotStamp++;
            }
            
            i++;
        } while (message.Count < MaxPackageLength && i < panels.Count);

        var command = CommandHelper.SendMessageNoLenCommand(message, address, ref eventByte);
        // On a wrong reply the exception leaves waitResponse and needRequestCount unchanged, but
        // the panels' WaitResponse flags set above stay true.
        if (!serialCommander.SendAndReceive(command).SequenceEqual(CommandHelper.PackageResponse(address)))
        {
            throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
        }

        waitResponse = true;
        needRequestCount = countPanelNotStamp;
    }

    /// <summary>
    /// Sends one (device address, panel address) pair per device and marks every panel as waiting.
    /// That is why needRequestCount equals the number of panels rather than the number of devices.
    /// </summary>
    public static void GetStatusesDevices(List<Device> devices, byte address, List<Panel> panels, ICommander serialCommander, ref byte eventByte, ref bool waitResponse, ref int needRequestCount)
    {
        var message = new List<byte>();
        devices.ForEach(item => message.AddRange(new List<byte> { item.Address, item.PanelAddress }));
        var command = CommandHelper.SendMessageCommand(ECommand.GetDeviceState, message, address, ref eventByte);
        if (!serialCommander.SendAndReceive(command, 3)
                .SequenceEqual(CommandHelper.PackageResponse(address)))
        {
            throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
        }
        panels.ForEach(item => item.WaitResponse = true);
        waitResponse = true;
        needRequestCount = panels.Count;
    }

    /// <summary>
    /// Same flow as GetStatusesDevices, but with zone pairs and the zone-state command.
    /// </summary>
    public static void GetStatusesZones(List<Zone> zones, byte address, List<Panel> panels, ICommander serialCommander, ref byte eventByte, ref bool waitResponse, ref int needRequestCount)
    {
        var message = new List<byte>();
        zones.ForEach(item => message.AddRange(new List<byte> { item.Address, item.PanelAddress }));
        var command = CommandHelper.SendMessageCommand(ECommand.GetZoneState, message, address, ref eventByte);
        if (!serialCommander.SendAndReceive(command, 3)
                .SequenceEqual(CommandHelper.PackageResponse(address)))
        {
            throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
        }
        panels.ForEach(item => item.WaitResponse = true);
        waitResponse = true;
        needRequestCount = panels.Count;
    }
    
    /// <summary>
    /// Requests the device names from a single panel, so only that panel is marked as waiting and
    /// one reply is expected.
    /// </summary>
    public static void UpdateNameDevices(List<Device> devices, byte address, Panel panel, ICommander serialCommander, ref byte eventByte, ref bool waitResponse, ref int needRequestCount)
    {
        var message = new List<byte>();
        devices.ForEach(item => message.AddRange(new List<byte> { item.Address, item.PanelAddress }));
        var command = CommandHelper.SendMessageCommand(ECommand.GetDeviceText, message, address, ref eventByte);
        if (!serialCommander.SendAndReceive(command, 3)
                .SequenceEqual(CommandHelper.PackageResponse(address)))
        {
            throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
        }
        panel.WaitResponse = true;
        waitResponse = true;
        needRequestCount = 1;
    }
    
    /// <summary>
    /// Same flow as UpdateNameDevices, but with zone pairs and the zone-text command.
    /// </summary>
    public static void UpdateNameZones(List<Zone> zones, byte address, Panel panel, ICommander serialCommander, ref byte eventByte, ref bool waitResponse, ref int needRequestCount)
    {
        var message = new List<byte>();
        zones.ForEach(item => message.AddRange(new List<byte> { item.Address, item.PanelAddress }));
        var command = CommandHelper.SendMessageCommand(ECommand.GetZoneText, message, address, ref eventByte);
        if (!serialCommander.SendAndReceive(command, 3)
                .SequenceEqual(CommandHelper.PackageResponse(address)))
        {
            throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
        }
        panel.WaitResponse = true;
        waitResponse = true;
        needRequestCount = 1;
    }
    
    /// <summary>
    /// Same flow as UpdateNameDevices, but requests device types instead of names.
    /// </summary>
    public static void UpdateTypeDevices(List<Device> devices, byte address, Panel panel, ICommander serialCommander, ref byte eventByte, ref bool waitResponse, ref int needRequestCount)
    {
        var message = new List<byte>();
        devices.ForEach(item => message.AddRange(new List<byte> { item.Address, item.PanelAddress }));
        var command = CommandHelper.SendMessageCommand(ECommand.GetDeviceType, message, address, ref eventByte);
        if (!serialCommander.SendAndReceive(command, 3)
                .SequenceEqual(CommandHelper.PackageResponse(address)))
        {
            throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
        }
        panel.WaitResponse = true;
        waitResponse = true;
        needRequestCount = 1;
    }

    /// <summary>
    /// After the first byte, each 23-byte chunk holds a panel address in byte 0, a byte that is not
    /// read, and text from byte 2 on. The text is decoded with code page 1251, and NUL padding is
    /// removed. First throws if a chunk's address matches no panel. The returned events carry the
    /// new text, because the panel is updated before CreateEvent runs.
    /// </summary>
    public static IEnumerable<(EEventType, Event.Event)> ParseText(List<Panel> panels, List<byte> message)
    {
        var newEvents = new List<(EEventType, Event.Event)>();
        message.GetRange(1, message.Count - 1).Chunk(23).ToList().ForEach(item =>
        {
            var panel = panels.First(it => it.Address == item[0]);
            panel.TextForLoaded = Encoding.GetEncoding(1251).GetString(item, 2, item.Length - 2).Replace("\0", string.Empty);
            var eventDev = PanelHelper.CreateEvent(panel);
            eventDev.Serial = panel.Serial;
            newEvents.Add((EEventType.Panel, eventDev));
        });
        return newEvents;
    }
    
    /// <summary>
    /// Snapshot of the panel with Old and New set to the same values. Callers overwrite the New
    /// fields afterwards, so listeners can compare Old and New. Serial is not copied here; callers
    /// that need it set it themselves.
    /// </summary>
    public static PanelEvent CreateEvent(Panel panel)
    {
        return new PanelEvent
        {
            Address = panel.Address,
            OldStates = panel.States,
            NewStates = panel.States,
            AlarmCount = panel.AlarmCount,
            DefectCount = panel.DefectCount,
            BlockedCount = panel.BlockedCount,
            IsLossMainPowerOld = panel.IsLossMainPower,
            IsLossMainPowerNew = panel.IsLossMainPower,
            IsLossReservePowerOld = panel.IsLossReservePower,
            IsLossReservePowerNew = panel.IsLossReservePower,
            IsAccessLevel2Old = panel.IsAccessLevel2,
            IsAccessLevel2New = panel.IsAccessLevel2,
            IsWriteConfigOld = panel.IsWriteConfig,
            IsWriteConfigNew = panel.IsWriteConfig,
            IsConfigHasError = panel.IsConfigHasError,
            IsLossConnectRS1Old = panel.IsLossConnectRS1,
            IsLossConnectRS1New = panel.IsLossConnectRS1,
            IsLossConnectRS2Old = panel.IsLossConnectRS2,
            IsLossConnectRS2New = panel.IsLossConnectRS2,
            PowerOnOld = panel.PowerOn,
            PowerOnNew = panel.PowerOn,
            TextForLoaded = panel.TextForLoaded
        };
    }
}
