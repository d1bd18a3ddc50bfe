/*
 * Translates entry signal names between text and EEntryTypeSignal. The private constants are the
 * only place the text is written: Signals lists them, GetSignalEnum matches on them and
 * GetSignalString returns them. A new signal therefore needs a constant, a list entry and a case
 * in both switches. Unknown text resolves to a default chosen by the caller, while null or
 * unmatched enum values write as null.
 */
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EEntryTypeSignalConverter
    {
        private const string Fire = "fire";
        private const string FireIpr = "fireIpr";
        private const string StartDelay = "start_delay";
        private const string StartNow = "start_now";
        private const string AutoOff = "auto_off";
        private const string AutoOffStop = "auto_off_stop";
        private const string AutoOn = "auto_on";
        private const string DoorOpen = "door_open";
        private const string SuccessStart = "success_start";
        private const string Failure = "failure";
        private const string FailureStop = "failure_stop";
        private const string FailureGerm = "failure_germ";
        private const string PauseStart = "pause_start";

        /// <summary>
        /// A single list created once and shared by every caller. It is mutable, so adding or
        /// removing items changes it for all users. Its order follows the constant declarations.
        /// </summary>
        public static readonly List<string> Signals = new()
        {
            Fire, FireIpr, StartDelay, StartNow, AutoOff, AutoOffStop, AutoOn, DoorOpen, SuccessStart, Failure, FailureStop, FailureGerm, PauseStart
        };

        /// <summary>
        /// defaultSignal is returned for any unmatched text, including null and case variants such
        /// as "Fire". This lets each caller decide what an unrecognised signal means.
        /// </summary>
        public static EEntryTypeSignal GetSignalEnum(string signal, EEntryTypeSignal defaultSignal)
        {
            return signal switch
            {
                Fire => EEntryTypeSignal.Fire,
                FireIpr => EEntryTypeSignal.FireIpr,
                StartDelay => EEntryTypeSignal.StartDelay,
                StartNow => EEntryTypeSignal.StartNow,
                AutoOff => EEntryTypeSignal.AutoOff,
                AutoOffStop => EEntryTypeSignal.AutoOffStop,
                AutoOn => EEntryTypeSignal.AutoOn,
                DoorOpen => EEntryTypeSignal.DoorOpen,
                SuccessStart => EEntryTypeSignal.SuccessStart,
                Failure => EEntryTypeSignal.Failure,
                FailureStop => EEntryTypeSignal.FailureStop,
                FailureGerm => EEntryTypeSignal.FailureGerm,
                PauseStart => EEntryTypeSignal.PauseStart,
                _ => defaultSignal
            };
        }

        /// <summary>
        /// Takes a nullable value; null and values without a case both return null.
        /// </summary>
        public static string GetSignalString(EEntryTypeSignal? signal)
        {
            return signal switch
            {
                EEntryTypeSignal.Fire => Fire,
                EEntryTypeSignal.FireIpr => FireIpr,
                EEntryTypeSignal.StartDelay => StartDelay,
                EEntryTypeSignal.StartNow => StartNow,
                EEntryTypeSignal.AutoOff => AutoOff,
                EEntryTypeSignal.AutoOffStop => AutoOffStop,
                EEntryTypeSignal.AutoOn => AutoOn,
                EEntryTypeSignal.DoorOpen => DoorOpen,
                EEntryTypeSignal.SuccessStart => SuccessStart,
                EEntryTypeSignal.Failure => Failure,
                EEntryTypeSignal.FailureStop => FailureStop,
                EEntryTypeSignal.FailureGerm => FailureGerm,
                EEntryTypeSignal.PauseStart => PauseStart,
                _ => null
            };
        }
    }
}
