/*
 * Bit flags for implicit use kinds.
 */
namespace TallaRen.Vesta.Configurator.Annotations
{
    [System.Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Declared first, yet evaluates to 1 | 2 | 4 = 7, which leaves bit 8 out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }
}
