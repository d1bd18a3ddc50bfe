/*
 * Four edit form display choices, with implicit values zero through three.
 */
namespace TallaRen.Vesta.Configurator.Models.Enum
{
    public enum EEditFormShow
    {
        All = 0,
        Serial,
        TextForLoading,
        None
    }
}
