/*
 * Flattens a device or a logical element into name, address and loading-text strings for a report,
 * with change notification inherited from ViewModelBase.
 */
using DevExpress.Mvvm;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Models;

internal sealed class DeviceReport : ViewModelBase
{
    public DeviceReport() { }

    public DeviceReport(Device device)
    {
        Name = device.Name;
        Address = device.AddressString;
        TextForLoading = device.TextForLoading;
    }

    public DeviceReport(LogicalElement logicalElement)
    {
        // A logical element may have no device, so name and loading text become null while the
        // address still comes from the element itself.
        Name = logicalElement.Device?.Name;
        Address = logicalElement.AddressString;
        TextForLoading = logicalElement.Device?.TextForLoading;
    }

    public string Name { get; set; }
    public string Address { get; set; }
    public string TextForLoading { get; set; }
}
