/*
 * Converts exit signal names between text and EExitTypeSignal. Four signals (onFire, onStart,
 * onFireStart and onFailure) each split into two enum values, depending on whether a zone is
 * given. Reading therefore needs the zone text, while writing collapses both variants back to one
 * name. To round-trip those four signals, the caller must keep the zone alongside the text.
 */
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EExitTypeSignalConverter
    {
        private const string OnStartDelay = "onStartDelay";
        private const string OnStartDone = "onStartDone";
        private const string OnAutoOn = "onAutoOn";
        private const string OnAutoOff = "onAutoOff";
        private const string OnFire = "onFire";
        private const string OnStart = "onStart";
        private const string OnFireStart = "onFireStart";
        private const string OnFailure = "onFailure";
        private const string OnAttention = "onAttention";

        /// <summary>
        /// Expression-bodied property, so each access builds a new list. Callers can change their
        /// copy without affecting anyone else.
        /// </summary>
        public static List<string> Signals => new()
            {
                OnStartDelay,
                OnStartDone,
                OnAutoOn,
                OnAutoOff,
                OnFire,
                OnStart,
                OnFireStart,
                OnFailure,
                OnAttention
            };

        /// <summary>
        /// zone matters only for the four split signals. For example, ("onFire", "3", d) gives
        /// OnFire, while ("onFire", null, d) or ("onFire", "", d) gives OnFireGeneral. Unmatched or
        /// null signal text returns defaultSignal.
        /// </summary>
        public static EExitTypeSignal GetSignalEnum(string signal, string zone, EExitTypeSignal defaultSignal)
        {
            return signal switch
            {
                OnStartDelay => EExitTypeSignal.OnStartDelay,
                OnStartDone => EExitTypeSignal.OnStartDone,
                OnAutoOn => EExitTypeSignal.OnAutoOn,
                OnAutoOff => EExitTypeSignal.OnAutoOff,
                OnAttention => EExitTypeSignal.OnAttention,
                OnFire => !string.IsNullOrEmpty(zone) ? EExitTypeSignal.OnFire : EExitTypeSignal.OnFireGeneral,
                OnStart => !string.IsNullOrEmpty(zone) ? EExitTypeSignal.OnStart : EExitTypeSignal.OnStartGeneral,
                OnFireStart => !string.IsNullOrEmpty(zone) ? EExitTypeSignal.OnFireStart : EExitTypeSignal.OnFireStartGeneral,
                OnFailure => !string.IsNullOrEmpty(zone) ? EExitTypeSignal.OnFailure : EExitTypeSignal.OnFailureGeneral,
                _ => defaultSignal
            };
        }

        /// <summary>
        /// The zoned and General values of each pair write the same string; for example,
        /// OnFireGeneral writes "onFire". Null or unmatched values give null.
        /// </summary>
        public static string GetSignalString(EExitTypeSignal? signal)
        {
            return signal switch
            {
                EExitTypeSignal.OnStartDelay => OnStartDelay,
                EExitTypeSignal.OnStartDone => OnStartDone,
                EExitTypeSignal.OnAutoOn => OnAutoOn,
                EExitTypeSignal.OnAutoOff => OnAutoOff,
                EExitTypeSignal.OnAttention => OnAttention,
                EExitTypeSignal.OnFire or EExitTypeSignal.OnFireGeneral => OnFire,
                EExitTypeSignal.OnStart or EExitTypeSignal.OnStartGeneral => OnStart,
                EExitTypeSignal.OnFireStart or EExitTypeSignal.OnFireStartGeneral => OnFireStart,
                EExitTypeSignal.OnFailure or EExitTypeSignal.OnFailureGeneral => OnFailure,
                _ => null
            };
        }
    }
}
