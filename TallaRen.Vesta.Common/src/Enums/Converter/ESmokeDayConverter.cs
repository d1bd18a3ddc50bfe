namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// Smoke threshold of a smoke detector in the XML configuration: "0" minimum, "1" medium,
    /// "2" maximum.
    /// </summary>
    public static class ESmokeDayConverter
    {
        public static ESmokeDay GetStateEnum(string state)
        {
            return state switch
            {
                "1" => ESmokeDay.Medium,
                "2" => ESmokeDay.Max,
                _ => ESmokeDay.Min
            };
        }

        public static string GetStateString(ESmokeDay? state)
        {
            return state switch
            {
                ESmokeDay.Min => "0",
                ESmokeDay.Medium => "1",
                ESmokeDay.Max => "2",
                _ => null
            };
        }
    }
}
