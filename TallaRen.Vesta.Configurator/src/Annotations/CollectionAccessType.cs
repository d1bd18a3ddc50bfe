/*
 * Bit flags for collection access kinds.
 */
namespace TallaRen.Vesta.Configurator.Annotations
{
    [System.Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Value 6: the modify bit 2 plus bit 4.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
