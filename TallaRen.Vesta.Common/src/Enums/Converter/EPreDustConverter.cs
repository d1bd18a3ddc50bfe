namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// Dust pre-alarm level of a smoke detector in the XML configuration: "80", "90" or "100".
    /// </summary>
    public static class EPreDustConverter
    {
        public static EPreDust GetStateEnum(string state)
        {
            return state switch
            {
                "90" => EPreDust.P90,
                "100" => EPreDust.P100,
                _ => EPreDust.P80
            };
        }

        public static string GetStateString(EPreDust? state)
        {
            return state switch
            {
                EPreDust.P80 => "80",
                EPreDust.P90 => "90",
                EPreDust.P100 => "100",
                _ => null
            };
        }
    }
}
