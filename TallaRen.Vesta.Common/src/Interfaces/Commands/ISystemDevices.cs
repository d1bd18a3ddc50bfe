/*
 * Declares one void GetDeviceTypeReport method, so any report comes through side effects.
 */
namespace TallaRen.Vesta.Common.Interfaces.Commands;

public interface ISystemDevices
{
    void GetDeviceTypeReport();
}
