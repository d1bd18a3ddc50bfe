/*
 * Read-only flag telling whether an element can be lit.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ICanLightElement
{
    bool CanLightElement { get; }
}
