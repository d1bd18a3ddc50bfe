/*
 * Produces a deep copy. The covariant out T lets an IPrototype<Derived> serve as an
 * IPrototype<Base>.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface IPrototype<out T>
{
    T CreateDeepCopy();
}
