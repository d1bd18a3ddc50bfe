/*
 * Settable address text plus a read-only, nullable priority.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface IAddress
{
    string? AddressString { get; set; }
    int? AddressPriority { get; }
}
