/*
 * Read-only integer priority for ordering elements.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ISortPriority
{
    int Priority { get; }
}
