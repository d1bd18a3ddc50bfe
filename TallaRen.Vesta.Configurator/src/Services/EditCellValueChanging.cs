using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Follow-up of an in-cell edit of a device's entry type or signal kind: the zones the device was
/// put into were chosen for its old kind, so a real change takes it out of them.
/// </summary>
internal static class EditCellValueChanging
{
    public static void OnUpdateTypeEntry(object oldValue, object newValue, Device device, IRepositoryManager manager) =>
        RemoveFromZonesIfChanged(oldValue, newValue, device, manager);

    public static void OnUpdateEntrySignal(object oldValue, object newValue, Device device, IRepositoryManager manager) =>
        RemoveFromZonesIfChanged(oldValue, newValue, device, manager);

    public static void OnUpdateExitSignal(object oldValue, object newValue, Device device, IRepositoryManager manager) =>
        RemoveFromZonesIfChanged(oldValue, newValue, device, manager);

    private static void RemoveFromZonesIfChanged(object oldValue, object newValue, Device device, IRepositoryManager manager)
    {
        if (device == null || Equals(oldValue, newValue))
            return;

        manager.RemoveDeviceInZone(device);
    }
}
