/*
 * Turns SDK change messages into records for display and CSV export. The Event constructor
 * dispatches on the SDK message type to a private helper, which returns a text built from
 * ResManager strings together with a severity: Info, Defect, Alarm or Command. System messages go
 * through GetMessageString and, when a panel address is present, are wrapped with that address.
 * EventMap then writes the records to CSV in a fixed column order, using EMessageTypeConverter so
 * that the severity column shows each value's display text rather than its identifier.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums.Extension;
using TallaRen.Vesta.Monitoring.Model.Base;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using DevExpress.Mvvm;
using System;
using System.Linq;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Messages;
using SdkMessageType = TallaRen.Vesta.VestaSdk.Messages.EMessageType;

namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// EventMap uses this converter for the Type column. A value of any other type falls back to
    /// its own ToString, and a null ToString result becomes an empty string.
    /// </summary>
    internal sealed class EMessageTypeConverter : DefaultTypeConverter
    {
        public override string ConvertToString(object? value, CsvHelper.IWriterRow row, MemberMapData memberMapData)
        {
            if (value is EMessageType type)
                return EnumHelper.GetDisplayValue(type);
            return value!.ToString() ?? string.Empty;
        }
    }

    internal sealed class Event : ViewModelBase
    {
        public Event((SdkMessageType type, Message message) data, VestaElement? element)
        {
            DateTime = data.message.DateTime;

            // Each cast assumes the message object matches its type tag; a mismatch throws
            // InvalidCastException. Line changes, and any other defined SDK type not listed, give
            // empty text with Info, while a value outside the enum throws
            // ArgumentOutOfRangeException.
            var (message, type) = data.type switch
            {
                SdkMessageType.EvSystemChange => GetSystemMessage((SystemMessage)data.message),
                SdkMessageType.EvDeviceChange => GetDeviceMessage((DeviceMessage)data.message),
                SdkMessageType.EvLineChange => (string.Empty, EMessageType.Info),
                SdkMessageType.EvZoneChange => GetZoneMessage((ZoneMessage)data.message),
                SdkMessageType.EvPanelChange => GetPanelMessage((PanelMessage)data.message),
                _ when Enum.IsDefined(data.type) => (string.Empty, EMessageType.Info),
                _ => throw new ArgumentOutOfRangeException()
            };

            Message = message;
            Type = type;
            Element = element;
        }

        /// <summary>
        /// The constructor does not set this, so it stays zero until a caller assigns it; the CSV
        /// export skips it.
        /// </summary>
        public int Number { get; set; }

        public DateTime DateTime { get; set; }

        /// <summary>
        /// Date and Time are formatted with the current culture each time they are read, so the
        /// same DateTime can render differently per locale. They fill the first two CSV columns.
        /// </summary>
        public string Date => DateOnly.FromDateTime(DateTime).ToString();

        public string Time => TimeOnly.FromDateTime(DateTime).ToLongTimeString();

        public EMessageType Type { get; set; }

        public string Message { get; set; }

        public VestaElement? Element { get; }

        private static (string, EMessageType) GetSystemMessage(SystemMessage message)
        {
            // A non-zero panel address wraps the base text in the PanelMessage format, with the
            // address as the first argument and the text as the second; the severity stays the
            // same. For example, panel 3 with EvsysPowerOff yields PanelMessage filled with 3 and
            // PowerOffState, as a Defect. Address 0 returns the base pair unchanged.
            return message.PanelAddress != 0
                ? (string.Format(ResManager.PanelMessage, message.PanelAddress,
                    GetMessageString(message.MessageType, message.ZoneAddress).Item1), GetMessageString(message.MessageType, message.ZoneAddress).Item2)
                : GetMessageString(message.MessageType, message.ZoneAddress);
        }

        private static (string, EMessageType) GetDeviceMessage(DeviceMessage message)
        {
            // First throws InvalidOperationException if GetPriority yields nothing, and only the
            // first priority decides the severity.
            var priority = DeviceElement
                .GetPriority(message.State, message.Flag)
                .First();

            // The address is written as panel.device, so panel 2 and device 15 give "2.15". The
            // status text is lowercased with the current culture.
            var m = string.Format(ResManager.DeviceMessage, $"{message.PanelAddress}.{message.DeviceAddress}",
                DeviceElement
                    .GetStatusString(message.State, message.Flag)
                    .ToLower());

            // The is-pattern binds tighter than &&, so this reads as (priority >= 4 or priority ==
            // 1) and the device is not NotPolled. Priority 6 or above is an Alarm in any state.
            // Priority 5 on a NotPolled device falls to Info, as do priorities 2 and 3.
            var t = priority >= 6
                ? EMessageType.Alarm
                : priority is >= 4 or 1 &&
                  message.State != EDeviceState.NotPolled
                    ? EMessageType.Defect
                    : EMessageType.Info;

            return (m, t);
        }

        private static (string, EMessageType) GetZoneMessage(ZoneMessage message)
        {
            var priority = ZoneElement
                .GetPriority(message.State, message.IsDefect);

            // When the zone is defective, a comma and DefectState are passed as the third format
            // argument; otherwise that argument is an empty string.
            var m = string.Format(ResManager.ZoneMessage, $"{message.PanelAddress}.{message.ZoneAddress}",
                ZoneElement.GetStatusString(message.State, message.IsDefect).ToLower(),
                message.IsDefect ? ", " + ResManager.DefectState : string.Empty);

            // These are the same thresholds as for devices but without the polling check: 6 and
            // above gives Alarm, from 4 up to 6 or exactly 1 gives Defect, and anything else gives
            // Info.
            var t = priority >= 6
                ? EMessageType.Alarm
                : priority is >= 4 or 1
                    ? EMessageType.Defect
                    : EMessageType.Info;

            return (m, t);
        }

        private static (string, EMessageType) GetPanelMessage(PanelMessage message)
        {
            // Codes 0 to 3 select the connect-ok, connect-lost, stop-global-tactic and
            // start-global-tactic texts, and only connect-lost is a Defect. FlagNumber is shown
            // one-based, so flag 0 appears as 1. Any other code is shown through UnknownMessage
            // with the raw code.
            return message.Type switch
            {
                0 => (
                    string.Format(ResManager.PanelConnectOk, message.PanelAddress),
                    EMessageType.Info),
                1 => (string.Format(ResManager.PanelConnectLost,
                    message.PanelAddress), EMessageType.Defect),
                2 => (
                    string.Format(ResManager.StopGlobalTactic, message.PanelAddress, message.FlagNumber + 1),
                    EMessageType.Info),
                3 => (
                    string.Format(ResManager.StartGlobalTactic, message.PanelAddress, message.FlagNumber + 1),
                    EMessageType.Info),
                _ => (string.Format(ResManager.UnknownMessage, message.Type), EMessageType.Info)
            };
        }

        private static (string, EMessageType) GetMessageString(ESystemMessageType type, string zoneAddress)
        {
            // Zone commands and device commands both take their number from zoneAddress. For reset
            // and accept, an empty address selects the all-variant text: reset with "" gives
            // ResetAllCommand, while "4" gives Reset, Zone and 4 joined by spaces. Types not
            // listed here yield empty text with Info.
            return type switch
            {
                ESystemMessageType.EvsysPowerOn => (ResManager.PowerOnState, EMessageType.Info),
                ESystemMessageType.EvsysPowerOff => (ResManager.PowerOffState, EMessageType.Defect),
                ESystemMessageType.EvsysResetAlarm => (string.IsNullOrEmpty(zoneAddress)
                    ? ResManager.ResetAllCommand
                    : $"{ResManager.Reset} {ResManager.Zone} {zoneAddress}", EMessageType.Command),
                ESystemMessageType.EvsysStopSound => (ResManager.DisablingAlerts, EMessageType.Info),
                ESystemMessageType.EvsysStopSmoke => (ResManager.DisablingSmokeExtraction, EMessageType.Info),
                ESystemMessageType.EvsysPowerMainOff => (ResManager.MainPowerOff, EMessageType.Defect),
                ESystemMessageType.EvsysPowerMainOn => (ResManager.MainPowerOn, EMessageType.Info),
                ESystemMessageType.EvsysPowerAuxOff => (ResManager.AuxPowerOff, EMessageType.Defect),
                ESystemMessageType.EvsysPowerAuxOn => (ResManager.AuxPowerOn, EMessageType.Info),
                ESystemMessageType.EvsysNoAnswer => (ResManager.ConnectionLost, EMessageType.Defect),
                ESystemMessageType.EvsysBlockZone => (ResManager.BlockZone + " " + zoneAddress, EMessageType.Info),
                ESystemMessageType.EvsysAccAlarm => (ResManager.AcceptAlarm + " " + (string.IsNullOrEmpty(zoneAddress)
                        ? ResManager.All
                        : ResManager.Zone + " " + zoneAddress),
                    EMessageType.Command),
                ESystemMessageType.EvsysAccBadAll => (ResManager.AcceptBadAll, EMessageType.Info),
                ESystemMessageType.EvsysTimeChange => (ResManager.ChangeTime, EMessageType.Info),
                ESystemMessageType.EvsysBatteryLow => (ResManager.BatteryLow, EMessageType.Defect),
                ESystemMessageType.EvsysBatteryOk => (ResManager.BatteryOk, EMessageType.Info),
                ESystemMessageType.EvsysRS485LoopBreak => (ResManager.RS485LoopBreak, EMessageType.Defect),
                ESystemMessageType.EvsysRS485LoopOk => (ResManager.RS485LoopOk, EMessageType.Info),
                ESystemMessageType.EvsysL1KzOn => (ResManager.ShortCircuitLine1, EMessageType.Defect),
                ESystemMessageType.EvsysL1KzOff => (ResManager.RestoredLine1, EMessageType.Info),
                ESystemMessageType.EvsysL2KzOn => (ResManager.ShortCircuitLine2, EMessageType.Defect),
                ESystemMessageType.EvsysL2KzOff => (ResManager.RestoredLine2, EMessageType.Info),
                ESystemMessageType.EvsysL12BreakOn => (ResManager.BreakLine, EMessageType.Defect),
                ESystemMessageType.EvsysL12BreakOff => (ResManager.RestoredLines, EMessageType.Info),
                ESystemMessageType.EvsysL12LeakOn => (ResManager.LeakeLine, EMessageType.Defect),
                ESystemMessageType.EvsysL12LeakOff => (ResManager.RestoredLines, EMessageType.Info),
                ESystemMessageType.EvsysRS1FailOn => (ResManager.NotConnectRS1, EMessageType.Defect),
                ESystemMessageType.EvsysRS1FailOff => (ResManager.ConnectionRestoredLine1, EMessageType.Info),
                ESystemMessageType.EvsysRS2FailOn => (ResManager.NotConnectRS2, EMessageType.Defect),
                ESystemMessageType.EvsysRS2FailOff => (ResManager.ConnectionRestoredLine2, EMessageType.Info),
                ESystemMessageType.EvsysCfgModeOn => (ResManager.SwitchToCfgMode, EMessageType.Info),
                ESystemMessageType.EvsysReinit => (ResManager.ReInit, EMessageType.Info),
                ESystemMessageType.EvsysCfgError => (ResManager.ConfigError, EMessageType.Defect),
                ESystemMessageType.EvsysEraseCfg => (ResManager.EraseConfig, EMessageType.Defect),
                ESystemMessageType.EvsysAutoOn => ($"{ResManager.AutoOnCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysAutoOff => ($"{ResManager.AutoOffCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysStartWithDelay => (
                    $"{ResManager.DelayedStartCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysStartWithoutDelay => (
                    $"{ResManager.StartWithoutDelayCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysStop => (
                    $"{ResManager.SuspendLaunchCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysUnblockZone => (
                    $"{ResManager.UnblockCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysBlockDevice => (
                    $"{ResManager.BlockCommand} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysUnblockDevice => (
                    $"{ResManager.UnblockCommand} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysResetDevice => (
                    $"{ResManager.Reset} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysStartTest => (
                    $"{ResManager.StartTestEntry} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EvsysStopTest => (
                    $"{ResManager.StopTest} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                _ => (string.Empty, EMessageType.Info)
            };
        }
    }

    /// <summary>
    /// Columns come out in index order: Date, Time, Type, Element, Message. Headers come from
    /// ResManager, and DateTime and Number are left out of the output.
    /// </summary>
    internal sealed class EventMap : ClassMap<Event>
    {
        public EventMap()
        {
            Map(m => m.Date).Index(0).Name(ResManager.Date);
            Map(m => m.Time).Index(1).Name(ResManager.Time);
            Map(m => m.Type).Index(2).Name(ResManager.TypeElement).TypeConverter<EMessageTypeConverter>();
            // The cell holds the element's TextForLoaded, or stays empty when no element is
            // attached.
            Map(m => m.Element).Index(3).Name(ResManager.PanelText).Convert(vesta => vesta.Value.Element?.TextForLoaded ?? string.Empty);
            Map(m => m.Message).Index(4).Name(ResManager.Message);
            Map(m => m.DateTime).Ignore();
            Map(m => m.Number).Ignore();
        }
    }
}
