/*
 * Converts exit output modes "off", "on" and "blink" to EExitMode and back. Unknown or null text
 * reads as Off, while a null or unmatched enum value writes as null rather than "off".
 */
namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EExitModeConverter
    {
        public static EExitMode GetSignalEnum(string signal)
        {
            return signal switch
            {
                "off" => EExitMode.Off,
                "on" => EExitMode.On,
                "blink" => EExitMode.Blink,
                _ => EExitMode.Off
            };
        }

        public static string GetSignalString(EExitMode? signal)
        {
            return signal switch
            {
                EExitMode.Off => "off",
                EExitMode.On => "on",
                EExitMode.Blink => "blink",
                _ => null
            };
        }
    }
}
