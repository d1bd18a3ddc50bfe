/*
 * Holds an exit device's settings as strings and validates some of them. CheckSettings, which
 * overrides the XmlDevice member, runs each check on its own and collects one message for every
 * setting that fails. It returns a single formatted report, or an empty string when every checked
 * setting passes, so callers can test the result for emptiness.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums.Converter;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Vesta.Common.BuilderXML.Model
{
    public sealed class DeviceExit : XmlDevice
    {
        /// <summary>
        /// Every setting is a plain auto-property string marked with the same Format attribute, so
        /// nothing is checked on assignment and the limits below are applied only when
        /// CheckSettings runs.
        /// </summary>
        [Format(Format = 1)]
        public string ActiveTime { get; set; }

        [Format(Format = 1)]
        public string StartStage { get; set; }

        [Format(Format = 1)]
        public string NoAnswerDelay { get; set; }

        [Format(Format = 1)]
        public string FailureDelay { get; set; }

        [Format(Format = 1)]
        public string FailureOffDelay { get; set; }

        [Format(Format = 1)]
        public string NoFailureIfOff { get; set; }

        [Format(Format = 1)]
        public string NoFailureIfOn { get; set; }

        [Format(Format = 1)]
        public string NoFailureIfZoneAlarm { get; set; }

        [Format(Format = 1)]
        public string NoBadToZone { get; set; }

        [Format(Format = 1)]
        public string AutoOffIfBad { get; set; }

        [Format(Format = 1)]
        public string Passive { get; set; }

        [Format(Format = 1)]
        public string Active { get; set; }

        [Format(Format = 1)]
        public string OnPowerOn { get; set; }

        [Format(Format = 1)]
        public string OnPowerOff { get; set; }

        [Format(Format = 1)]
        public string NetCheckMode { get; set; }

        [Format(Format = 1)]
        public string OnMode { get; set; }

        public override string CheckSettings()
        {
            // Messages are gathered here instead of returning at the first failure, so one report
            // names every bad setting.
            var errors = new List<string>();

            // Signal is inherited, and it must be one of the values in the converter's Signals
            // collection.
            if (!EExitTypeSignalConverter.Signals.Contains(Signal))
            {
                errors.Add($"{ResManager.Algorithm} {ResManager.Value} {Signal}");
            }

            // Null is always rejected. Otherwise an error is recorded when the text parses as an
            // integer above 255, so "300" is reported while "255" passes. The delay settings below
            // repeat this pattern.
            if (ActiveTime == null || (int.TryParse(ActiveTime, out var intActiveTime) && intActiveTime > 255))
            {
                errors.Add($"{ResManager.ActiveTime} {ResManager.Value} {ActiveTime}");
            }

            // StartStage has a lower ceiling than the other numeric settings: "16" is reported and
            // "15" passes.
            if (StartStage == null || (int.TryParse(StartStage, out var intStartStage) && intStartStage > 15))
            {
                errors.Add($"{ResManager.StartStage} {ResManager.Value} {StartStage}");
            }

            if (NoAnswerDelay == null || (int.TryParse(NoAnswerDelay, out var intNoAnswerDelay) && intNoAnswerDelay > 255))
            {
                errors.Add($"{ResManager.NoAnswerDelay} {ResManager.Value} {NoAnswerDelay}");
            }

            if (FailureDelay == null || (int.TryParse(FailureDelay, out var intFailureDelay) && intFailureDelay > 255))
            {
                errors.Add($"{ResManager.FailureDelay} {ResManager.Value} {FailureDelay}");
            }

            if (FailureOffDelay == null || (int.TryParse(FailureOffDelay, out var intFailureOffDelay) && intFailureOffDelay > 255))
            {
                errors.Add($"{ResManager.FailureOffDelay} {ResManager.Value} {FailureOffDelay}");
            }

            // Each flag must be exactly "0" or "1", and the comparison is ordinal string equality,
            // so null, "true" and " 1" are all reported.
            if (NoFailureIfOff != "0" && NoFailureIfOff != "1")
            {
                errors.Add($"{ResManager.NoFailureIfOff} {ResManager.Value} {NoFailureIfOff}");
            }

            if (NoFailureIfOn != "0" && NoFailureIfOn != "1")
            {
                errors.Add($"{ResManager.NoFailureIfOn} {ResManager.Value} {NoFailureIfOn}");
            }

            if (NoFailureIfZoneAlarm != "0" && NoFailureIfZoneAlarm != "1")
            {
                errors.Add($"{ResManager.NoFailureIfZoneAlarm} {ResManager.Value} {NoFailureIfZoneAlarm}");
            }

            if (NoBadToZone != "0" && NoBadToZone != "1")
            {
                errors.Add($"{ResManager.NoBadToZone} {ResManager.Value} {NoBadToZone}");
            }

            // The device Id and the messages joined with ", " fill the DeviceHasErrors format, so
            // two failures produce one string listing both.
            return errors.Any() ? string.Format(ResManager.DeviceHasErrors, Id, string.Join(", ", errors)) : string.Empty;
        }
    }
}
