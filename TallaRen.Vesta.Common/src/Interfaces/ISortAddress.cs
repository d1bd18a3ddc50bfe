/*
 * Settable integer address for elements sorted by address.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ISortAddress
{
    int Address { get; set; }
}
