namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// State of an output on power-up and power-down in the XML configuration.
    /// </summary>
    public static class EPowerConverter
    {
        public static EPower GetPowerEnum(string power)
        {
            return power switch
            {
                "on" => EPower.On,
                "unchange" => EPower.Unchange,
                _ => EPower.Off
            };
        }

        public static string GetPowerString(EPower? power)
        {
            return power switch
            {
                EPower.Off => "off",
                EPower.On => "on",
                EPower.Unchange => "unchange",
                _ => null
            };
        }
    }
}
