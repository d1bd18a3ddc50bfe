/*
 * Builds a protected-zone report row from a Group and keeps the group itself alongside its name,
 * address and exit type. The group's logical element is read by position: the first child's
 * children supply the entry devices, and the second child's children supply the exit devices.
 * Reserve groups are flattened into one comma-separated string of addresses.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    internal sealed class ProtectedZone : ViewModelBase
    {
        public ProtectedZone(Group group)
        {
            ProtectedZoneGroup = group;
            Name = ProtectedZoneGroup.Name;
            Address = ProtectedZoneGroup.AddressString;
            ZoneExitType = ProtectedZoneGroup.Type;
            // Reserve groups with addresses 3 and 7 give "3,7". No reserve groups give an empty
            // string.
            ReserveGroups = string.Join(",", group.ReservGroups.Select(item => item.Address));
            // Requires the logical element to have at least two children: index 0 holds entry
            // devices and index 1 holds exit devices.
            var entryDevices = ProtectedZoneGroup.LogicalElement.Children[0].Children.Select(logElem => logElem.Device).ToList();
            var exitDevices = ProtectedZoneGroup.LogicalElement.Children[1].Children.Select(logElem => logElem.Device).ToList();
            // An empty side is replaced by one blank DeviceReport, so neither list is ever empty.
            EntryDevicesReports = !entryDevices.Any() ? new List<DeviceReport>{new DeviceReport()} : entryDevices.Select(it => new DeviceReport(it)).ToList();
            ExitDevicesReports = !exitDevices.Any() ? new List<DeviceReport>{new DeviceReport()} : exitDevices.Select(it => new DeviceReport(it)).ToList();
        }

        public string Name { get; set; }

        public string Address { get; set; }

        public EZoneExitType ZoneExitType { get; set; }
        public Group ProtectedZoneGroup { get; set; }
        
        public List<DeviceReport> EntryDevicesReports { get; set; }
        public List<DeviceReport> ExitDevicesReports { get; set; }
        public string ReserveGroups { get; set; }
    }
}
