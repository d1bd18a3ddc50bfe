/*
 * Converts between EStateWhileReask and its three text codes "ok", "atten" and "alarm". Each code
 * is held once as a constant, and the same constants are used by both switches and by the public
 * code list.
 */
using System;
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EStateWhileReaskConverter
    {
        private const string Ok = "ok";
        private const string Atten = "atten";
        private const string Alarm = "alarm";

        public static readonly List<string> EStateWhileReasks = new() { Ok, Atten, Alarm };

        /// <summary>
        /// Unknown or null codes fall back to Ok.
        /// </summary>
        public static EStateWhileReask GetStateEnum(string state)
        {
            return state switch
            {
                Atten => EStateWhileReask.Atten,
                Alarm => EStateWhileReask.Alarm,
                _ => EStateWhileReask.Ok
            };
        }

        /// <summary>
        /// Unlike GetStateEnum, which falls back to Ok, a value outside the three defined members
        /// throws here.
        /// </summary>
        public static string GetStateString(EStateWhileReask state)
        {
            return state switch
            {
                EStateWhileReask.Ok => Ok,
                EStateWhileReask.Atten => Atten,
                EStateWhileReask.Alarm => Alarm,
                _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
            };
        }
    }
}
