/*
 * Bit flags for implicit use targets.
 */
namespace TallaRen.Vesta.Configurator.Annotations
{
    [System.Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Value 3, covering Itself and Members; Default equals Itself, which is 1.
        /// </summary>
        WithMembers = Itself | Members,
        WithInheritors = 4
    }
}
