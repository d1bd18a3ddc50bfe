/*
 * Internal exception that carries an ErrorTypes value: ConnectionFailed when the link cannot be
 * opened, WrongAnswer when a reply fails the commander's checks.
 */
using System;

namespace TallaRen.Vesta.VestaSdk
{
    internal sealed class SdkException : Exception
    {
        public SdkException(ErrorTypes errorType)
        {
            this.ErrorType = errorType;
        }

        public ErrorTypes ErrorType { get; }

        public enum ErrorTypes
        {
            ConnectionFailed,
            WrongAnswer
        }
    }
}
