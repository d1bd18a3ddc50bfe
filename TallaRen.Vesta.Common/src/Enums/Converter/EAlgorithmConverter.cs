/*
 * Maps the algorithm letters "A", "B" and "C" to EAlgorithm and back. Reading falls back to A for
 * any other text, including null and lowercase letters, while writing returns null for a value
 * without a case.
 */
namespace TallaRen.Vesta.Common.Enums.Converter
{
    public static class EAlgorithmConverter
    {
        public static EAlgorithm GetStateEnum(string signal)
        {
            return signal switch
            {
                "A" => EAlgorithm.A,
                "B" => EAlgorithm.B,
                "C" => EAlgorithm.C,
                _ => EAlgorithm.A
            };
        }

        public static string GetStateString(EAlgorithm state)
        {
            return state switch
            {
                EAlgorithm.A => "A",
                EAlgorithm.B => "B",
                EAlgorithm.C => "C",
                _ => null
            };
        }
    }
}
