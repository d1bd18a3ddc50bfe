/*
 * Counts the active devices and shows the counts in a report dialog. One table maps each device
 * type to its count over the whole system, ordered by type. The other is a flat list: each root
 * device gets a row of its own, plus one row per type found anywhere beneath it, linked to it by
 * ParentId equal to the root's ElementGuid.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Report of the system's devices: how many of each type the whole system holds, and per root
/// device (panel, display unit, extender) the count of each type under it.
/// </summary>
internal sealed class DeviceService : IDeviceService
{
    private readonly IRepositoryManager manager;
    private readonly IDialogService dialogService;

    public DeviceService(IRepositoryManager manager, IDialogService dialogService)
    {
        this.manager = manager;
        this.dialogService = dialogService;
    }

    public void GetDeviceTypeReport()
    {
        var devices = manager.AllDevices.Where(item => item.Active).ToList();

        var systems = devices.GroupBy(item => item.Type)
            .OrderBy(item => item.Key)
            .ToDictionary(item => item.Key, item => item.Count());

        var panels = new List<PanelDevice>();
        // Roots are parentless devices, ordered by address; inactive roots were already dropped by
        // the filter above.
        devices.Where(item => item.Parent == null).OrderBy(item => item.Address).ForEach(root =>
        {
            // The root's own row counts 1, and its address is repeated on its child rows.
            panels.Add(new PanelDevice { Type = root.Type, ElementId = root.ElementGuid, Number = 1, Address = root.AddressString });

            // GetChildren walks the whole subtree through Children, not the filtered list, so
            // inactive descendants must be dropped again here. Example: a root holding 3 active
            // detectors and 1 inactive detector gets a detector row with Number 3. Each type row
            // gets a fresh Guid because it stands for no single element.
            GetChildren(root).Where(item => item.Active)
                .GroupBy(item => item.Type)
                .OrderBy(item => item.Key)
                .ForEach(group => panels.Add(new PanelDevice
                {
                    Type = group.Key,
                    ParentId = root.ElementGuid,
                    ElementId = Guid.NewGuid(),
                    Number = group.Count(),
                    Address = root.AddressString
                }));
        });

        dialogService.ShowDialog(new DeviceTypeReportWindow
        {
            DataContext = new DeviceTypeReportViewModel(systems, panels),
            Owner = App.CurrentWindow
        });
    }

    private static IEnumerable<Device> GetChildren(Device device) =>
        device.Children.SelectMany(child => new[] { child }.Concat(GetChildren(child)));
}
