/*
 * Contract that exposes a single device type report operation.
 */
namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IDeviceService
    {
        public void GetDeviceTypeReport();
    }
}
