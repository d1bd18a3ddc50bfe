namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// Sensitivity of a linear detector in the XML configuration; the builder writes "3" for the
    /// raised sensitivity and "0" otherwise.
    /// </summary>
    public static class ESensitivityConverter
    {
        public static ESensitivity GetStateEnum(string state)
        {
            return state switch
            {
                "3" => ESensitivity.Max,
                _ => ESensitivity.Min
            };
        }
    }
}
