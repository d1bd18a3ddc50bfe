/*
 * Converts serial baud rates between decimal strings and EBaudRate. Reading never fails: unknown
 * text such as "4800", or null, becomes E1200. Writing is strict and throws
 * ArgumentOutOfRangeException for a value without a case.
 */
using System;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EBaudRateConverter
    {
        public static EBaudRate GetBaudRateEnum(string bautRate)
        {
            return bautRate switch
            {
                "1200" => EBaudRate.E1200,
                "9600" => EBaudRate.E9600,
                "19200" => EBaudRate.E19200,
                "38400" => EBaudRate.E38400,
                "57600" => EBaudRate.E57600,
                "115200" => EBaudRate.E115200,
                _ => EBaudRate.E1200
            };
        }

        /// <summary>
        /// Each of the six members maps back to the string that reads it, so reading and then
        /// writing gives back the same rate text.
        /// </summary>
        public static string GetBaudRateString(EBaudRate baudRate)
        {
            return baudRate switch
            {
                EBaudRate.E1200 => "1200",
                EBaudRate.E9600 => "9600",
                EBaudRate.E19200 => "19200",
                EBaudRate.E38400 => "38400",
                EBaudRate.E57600 => "57600",
                EBaudRate.E115200 => "115200",
                _ => throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, null)
            };
        }
    }
}
