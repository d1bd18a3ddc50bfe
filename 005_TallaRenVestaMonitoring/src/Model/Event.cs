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
    /// Writes message severity to CSV as its display text instead of the enum name; any other value
    /// falls back to ToString.
    /// </summary>
    internal sealed class EMessageTypeConverter : DefaultTypeConverter
    {
        public override string ConvertToString(object? value, CsvHelper.IWriterRow row, MemberMapData memberMapData)
        {
            if (value is EMessageType type)
                return type.GetDisplayValue();
            // The null-forgiving operator means a null value would throw here.
            return value!.ToString() ?? string.Empty;
        }
    }

    /// <summary>
    /// One event-log row built from an SDK message, holding its time, readable text, severity class
    /// and optional source element.
    /// </summary>
    internal sealed class Event : ViewModelBase
    {
        public Event((SdkMessageType type, Message message) data, VestaElement? element)
        {
            DateTime = data.message.DateTime;

            // Link messages and defined SDK types without their own branch become an empty info
            // entry; only a value outside the enum throws.
            var (message, type) = data.type switch
            {
                SdkMessageType.SystemMessage => GetSystemMessage((SystemMessage)data.message),
                SdkMessageType.DeviceMessage => GetDeviceMessage((DeviceMessage)data.message),
                SdkMessageType.LinkMessage => (string.Empty, EMessageType.Info),
                SdkMessageType.ZoneMessage => GetZoneMessage((ZoneMessage)data.message),
                SdkMessageType.PanelMessage => GetPanelMessage((PanelMessage)data.message),
                _ when Enum.IsDefined(data.type) => (string.Empty, EMessageType.Info),
                _ => throw new ArgumentOutOfRangeException()
            };

            Message = message;
            Type = type;
            Element = element;
        }

        public int Number { get; set; }

        public DateTime DateTime { get; set; }

        /// <summary>
        /// Date and Time are formatted with the current culture, so exported text follows the
        /// user's locale.
        /// </summary>
        public string Date => DateOnly.FromDateTime(DateTime).ToString();

        public string Time => TimeOnly.FromDateTime(DateTime).ToLongTimeString();

        public EMessageType Type { get; set; }

        public string Message { get; set; }

        public VestaElement? Element { get; }

        private static (string, EMessageType) GetSystemMessage(SystemMessage message)
        {
            // A nonzero panel address wraps the text in the panel format, while the severity is
            // taken unchanged from the plain system message; address 0 logs the plain text.
            return message.PanelAddress != 0
                ? (string.Format(ResManager.PanelMessage, message.PanelAddress,
                    GetMessageString(message.MessageType, message.ZoneAddress).Item1), GetMessageString(message.MessageType, message.ZoneAddress).Item2)
                : GetMessageString(message.MessageType, message.ZoneAddress);
        }

        private static (string, EMessageType) GetDeviceMessage(DeviceMessage message)
        {
            // Only the first priority returned by GetPriority decides the class; if it returns an
            // empty sequence, First throws and the event cannot be built.
            var priority = DeviceElement
                .GetPriority(message.State, message.Flag)
                .First();

            var m = string.Format(ResManager.DeviceMessage, $"{message.PanelAddress}.{message.DeviceAddress}",
                DeviceElement
                    .GetStatusString(message.State, message.Flag)
                    .ToLower());

            // Priority 6 and above is an alarm; 4, 5 or exactly 1 is a defect, except that an
            // Absent device with such a priority is logged as info.
            var t = priority >= 6
                ? EMessageType.Alarm
                : priority is >= 4 or 1 &&
                  message.State != EDeviceState.Absent
                    ? EMessageType.Defect
                    : EMessageType.Info;

            return (m, t);
        }

        private static (string, EMessageType) GetZoneMessage(ZoneMessage message)
        {
            var priority = ZoneElement
                .GetPriority(message.State, message.IsDefect);

            // The third placeholder adds a localized defect suffix only when the zone reports a
            // defect.
            var m = string.Format(ResManager.ZoneMessage, $"{message.PanelAddress}.{message.ZoneAddress}",
                ZoneElement.GetStatusString(message.State, message.IsDefect).ToLower(),
                message.IsDefect ? ", " + ResManager.DefectState : string.Empty);

            // Same priority bands as device messages, but without the Absent exception, so a zone
            // at priority 1 or 4-5 is always a defect.
            var t = priority >= 6
                ? EMessageType.Alarm
                : priority is >= 4 or 1
                    ? EMessageType.Defect
                    : EMessageType.Info;

            return (m, t);
        }

        private static (string, EMessageType) GetPanelMessage(PanelMessage message)
        {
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
            return type switch
            {
                ESystemMessageType.PowerOn => (ResManager.PowerOnState, EMessageType.Info),
                ESystemMessageType.PowerOff => (ResManager.PowerOffState, EMessageType.Defect),
                ESystemMessageType.ResetCommand => (string.IsNullOrEmpty(zoneAddress)
                    ? ResManager.ResetAllCommand
                    : $"{ResManager.Reset} {ResManager.Zone} {zoneAddress}", EMessageType.Command),
                ESystemMessageType.OffComputAlarm => (ResManager.DisablingAlerts, EMessageType.Info),
                ESystemMessageType.OffComputSmoke => (ResManager.DisablingSmokeExtraction, EMessageType.Info),
                ESystemMessageType.MainPowerOff => (ResManager.MainPowerOff, EMessageType.Defect),
                ESystemMessageType.MainPowerOn => (ResManager.MainPowerOn, EMessageType.Info),
                ESystemMessageType.ReservPowerOff => (ResManager.AuxPowerOff, EMessageType.Defect),
                ESystemMessageType.ReservPowerOn => (ResManager.AuxPowerOn, EMessageType.Info),
                ESystemMessageType.ConnectionLost => (ResManager.ConnectionLost, EMessageType.Defect),
                ESystemMessageType.BlockZone => (ResManager.BlockZone + " " + zoneAddress, EMessageType.Info),
                ESystemMessageType.CancelAlarmCommand => (ResManager.AcceptAlarm + " " + (string.IsNullOrEmpty(zoneAddress)
                        ? ResManager.All
                        : ResManager.Zone + " " + zoneAddress),
                    EMessageType.Command),
                ESystemMessageType.CancelErrorCommand => (ResManager.AcceptBadAll, EMessageType.Info),
                ESystemMessageType.ChangeTimeCommand => (ResManager.ChangeTime, EMessageType.Info),
                ESystemMessageType.BatteryLow => (ResManager.BatteryLow, EMessageType.Defect),
                ESystemMessageType.BatteryOk => (ResManager.BatteryOk, EMessageType.Info),
                ESystemMessageType.Rs485LoopBreak => (ResManager.RS485LoopBreak, EMessageType.Defect),
                ESystemMessageType.Rs485LoopOk => (ResManager.RS485LoopOk, EMessageType.Info),
                ESystemMessageType.ShortCircuitLine1 => (ResManager.ShortCircuitLine1, EMessageType.Defect),
                ESystemMessageType.Line1Ok => (ResManager.RestoredLine1, EMessageType.Info),
                ESystemMessageType.ShortCircuitLine2 => (ResManager.ShortCircuitLine2, EMessageType.Defect),
                ESystemMessageType.Line2Ok => (ResManager.RestoredLine2, EMessageType.Info),
                ESystemMessageType.BreakLine => (ResManager.BreakLine, EMessageType.Defect),
                ESystemMessageType.LineOk => (ResManager.RestoredLines, EMessageType.Info),
                ESystemMessageType.LeakeLine => (ResManager.LeakeLine, EMessageType.Defect),
                ESystemMessageType.LeakeLineOk => (ResManager.RestoredLines, EMessageType.Info),
                ESystemMessageType.NotConnectRs1 => (ResManager.NotConnectRS1, EMessageType.Defect),
                ESystemMessageType.Rs1Ok => (ResManager.ConnectionRestoredLine1, EMessageType.Info),
                ESystemMessageType.NotConnectRs2 => (ResManager.NotConnectRS2, EMessageType.Defect),
                ESystemMessageType.Rs2Ok => (ResManager.ConnectionRestoredLine2, EMessageType.Info),
                ESystemMessageType.SwitchToCfgModeCommand => (ResManager.SwitchToCfgMode, EMessageType.Info),
                ESystemMessageType.ReInitCommand => (ResManager.ReInit, EMessageType.Info),
                ESystemMessageType.ConfigError => (ResManager.ConfigError, EMessageType.Defect),
                ESystemMessageType.EraseConfig => (ResManager.EraseConfig, EMessageType.Defect),
                ESystemMessageType.AutoOnZone => ($"{ResManager.AutoOnCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.AutoOffZone => ($"{ResManager.AutoOffCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.DelayedStartZone => (
                    $"{ResManager.DelayedStartCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.StartWithoutDelayCommand => (
                    $"{ResManager.StartWithoutDelayCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.SuspendLaunchCommand => (
                    $"{ResManager.SuspendLaunchCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.UnlockZone => (
                    $"{ResManager.UnblockCommand} {ResManager.Zone} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.BlockDevice => (
                    $"{ResManager.BlockCommand} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.UnlockDevice => (
                    $"{ResManager.UnblockCommand} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.ResetDevice => (
                    $"{ResManager.Reset} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.StartTestDevice => (
                    $"{ResManager.StartTestEntry} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                ESystemMessageType.EndTestDevice => (
                    $"{ResManager.StopTest} {ResManager.Device} {zoneAddress}",
                    EMessageType.Command),
                _ => (string.Empty, EMessageType.Info)
            };
        }
    }

    /// <summary>
    /// CSV layout for the event log: column order is fixed by Index and headers come from localized
    /// resources.
    /// </summary>
    internal sealed class FooEvent : ClassMap<Event>
    {
        public FooEvent()
        {
            Map(m => m.Date).Index(0).Name(ResManager.Date);
            Map(m => m.Time).Index(1).Name(ResManager.Time);
            Map(m => m.Type).Index(2).Name(ResManager.TypeElement).TypeConverter<EMessageTypeConverter>();
            // Rows without an element export an empty panel column instead of failing.
            Map(m => m.Element).Index(3).Name(ResManager.PanelText).Convert(vesta => vesta.Value.Element?.TextForLoaded ?? string.Empty);
            Map(m => m.Message).Index(4).Name(ResManager.Message);
            // The raw timestamp and the row number are left out because Date and Time already
            // cover the moment.
            Map(m => m.DateTime).Ignore();
            Map(m => m.Number).Ignore();
        }
    }
}
