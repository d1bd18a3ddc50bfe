/*
 * Represents a panel-level system event, either parsed from a raw frame or built from its parts,
 * and renders it as localized text. The raw constructor reads the event code and an optional zone
 * address from fixed byte offsets. ToString prefixes the panel address and looks up the text for
 * the code through Common.ResManager, appending the address where the event concerns a zone or
 * device.
 */
using TallaRen.Vesta.Common;

namespace TallaRen.Vesta.VestaSdk.Messages;

public sealed class SystemMessage : Message
{
    /// <summary>
    /// Reads byte 8 as the event code and bytes 10 and 11 as the zone address, so the list needs at
    /// least 12 bytes or indexing throws ArgumentOutOfRangeException. The cast does no range check,
    /// and a code with no case in GetMessageString yields empty text.
    /// </summary>
    public SystemMessage(DateTime dateTime, int panelAddress, List<byte> message)
        : base(dateTime, panelAddress)
    {
        MessageType = (ESystemMessageType)message[8];
        // The zone part is byte 11, a dot, then byte 10; for example, byte 10 = 5 and byte 11 = 2
        // give "2.5". A zero in byte 10 means no zone and leaves an empty string, whatever byte 11
        // holds.
        ZoneAddress = message[10] != 0 ? $"{message[11]}.{message[10]}" : string.Empty;
    }

    /// <summary>
    /// Takes the zone address as ready-made text, without checking it against the "x.y" form the
    /// raw constructor produces.
    /// </summary>
    public SystemMessage(DateTime dateTime, int panelAddress, ESystemMessageType messageType, string zoneAddress)
        : base(dateTime, panelAddress)
    {
        MessageType = messageType;
        ZoneAddress = zoneAddress;
    }

    public ESystemMessageType MessageType { get; set; }

    public string ZoneAddress { get; set; }

    public override string ToString()
    {
        // For example, panel 4 with EvsysBlockZone and zone "2.5" yields the prefix, 4, then the
        // block-zone text followed by 2.5.
        return $"Панель {PanelAddress} {GetMessageString(MessageType, ZoneAddress)}";
    }

    private static string GetMessageString(ESystemMessageType type, string zoneAddress)
    {
        // Most codes map to a fixed resource string, and the rest append zoneAddress to a command
        // text. Reset and accept-alarm use the All text when zoneAddress is empty, and otherwise
        // the Zone text plus the address. Device commands put the device address in zoneAddress.
        // Any code without a case gives an empty string.
        return type switch
        {
            ESystemMessageType.EvsysPowerOn => Common.ResManager.PowerOnState,
            ESystemMessageType.EvsysPowerOff => Common.ResManager.PowerOffState,
            ESystemMessageType.EvsysResetAlarm => $"{Common.ResManager.Reset} {(string.IsNullOrEmpty(zoneAddress) ? Common.ResManager.All : $"{Common.ResManager.Zone} {zoneAddress}")}",
            ESystemMessageType.EvsysStopSound => Common.ResManager.DisablingAlerts,
            ESystemMessageType.EvsysStopSmoke => Common.ResManager.DisablingSmokeExtraction,
            ESystemMessageType.EvsysPowerMainOff => Common.ResManager.MainPowerOff,
            ESystemMessageType.EvsysPowerMainOn => Common.ResManager.MainPowerOn,
            ESystemMessageType.EvsysPowerAuxOff => Common.ResManager.AuxPowerOff,
            ESystemMessageType.EvsysPowerAuxOn => Common.ResManager.AuxPowerOn,
            ESystemMessageType.EvsysNoAnswer => Common.ResManager.ConnectionLost,
            ESystemMessageType.EvsysBlockZone => $"{Common.ResManager.BlockZone} {zoneAddress}",
            ESystemMessageType.EvsysAccAlarm => $"{Common.ResManager.AcceptAlarm} {(string.IsNullOrEmpty(zoneAddress) ? Common.ResManager.All : $"{Common.ResManager.Zone} {zoneAddress}")}",
            ESystemMessageType.EvsysAccBadAll => Common.ResManager.AcceptBadAll,
            ESystemMessageType.EvsysTimeChange => Common.ResManager.ChangeTime,
            ESystemMessageType.EvsysBatteryLow => Common.ResManager.BatteryLow,
            ESystemMessageType.EvsysBatteryOk => Common.ResManager.BatteryOk,
            ESystemMessageType.EvsysRS485LoopBreak => Common.ResManager.RS485LoopBreak,
            ESystemMessageType.EvsysRS485LoopOk => Common.ResManager.RS485LoopOk,
            ESystemMessageType.EvsysL1KzOn => Common.ResManager.ShortCircuitLine1,
            ESystemMessageType.EvsysL1KzOff => Common.ResManager.RestoredLine1,
            ESystemMessageType.EvsysL2KzOn => Common.ResManager.ShortCircuitLine2,
            ESystemMessageType.EvsysL2KzOff => Common.ResManager.RestoredLine2,
            ESystemMessageType.EvsysL12BreakOn => Common.ResManager.BreakLine,
            ESystemMessageType.EvsysL12BreakOff => Common.ResManager.RestoredLines,
            ESystemMessageType.EvsysL12LeakOn => Common.ResManager.LeakeLine,
            ESystemMessageType.EvsysL12LeakOff => Common.ResManager.RestoredLines,
            ESystemMessageType.EvsysRS1FailOn => Common.ResManager.NotConnectRS1,
            ESystemMessageType.EvsysRS1FailOff => Common.ResManager.ConnectionRestoredLine1,
            ESystemMessageType.EvsysRS2FailOn => Common.ResManager.NotConnectRS2,
            ESystemMessageType.EvsysRS2FailOff => Common.ResManager.ConnectionRestoredLine2,
            ESystemMessageType.EvsysCfgModeOn => Common.ResManager.SwitchToCfgMode,
            ESystemMessageType.EvsysReinit => Common.ResManager.ReInit,
            ESystemMessageType.EvsysCfgError => Common.ResManager.ConfigError,
            ESystemMessageType.EvsysEraseCfg => Common.ResManager.EraseConfig,
            ESystemMessageType.EvsysAutoOn => $"{Common.ResManager.AutoOnCommand} {Common.ResManager.Zone} {zoneAddress}",
            ESystemMessageType.EvsysAutoOff => $"{Common.ResManager.AutoOffCommand} {Common.ResManager.Zone} {zoneAddress}",
            ESystemMessageType.EvsysStartWithDelay => $"{Common.ResManager.DelayedStartCommand} {Common.ResManager.Zone} {zoneAddress}",
            ESystemMessageType.EvsysStartWithoutDelay => $"{Common.ResManager.StartWithoutDelayCommand} {Common.ResManager.Zone} {zoneAddress}",
            ESystemMessageType.EvsysStop => $"{Common.ResManager.SuspendLaunchCommand} {Common.ResManager.Zone} {zoneAddress}",
            ESystemMessageType.EvsysUnblockZone => $"{Common.ResManager.UnblockCommand} {Common.ResManager.Zone} {zoneAddress}",
            ESystemMessageType.EvsysBlockDevice => $"{Common.ResManager.BlockCommand} {Common.ResManager.Device} {zoneAddress}",
            ESystemMessageType.EvsysUnblockDevice => $"{Common.ResManager.UnblockCommand} {Common.ResManager.Device} {zoneAddress}",
            ESystemMessageType.EvsysResetDevice => $"{Common.ResManager.Reset} {Common.ResManager.Device} {zoneAddress}",
            _ => string.Empty
        };
    }

    /// <summary>
    /// Keyed on the panel only, so every system message from one panel shares this Id.
    /// </summary>
    public override string Id => $"Panel{PanelAddress}";
}
