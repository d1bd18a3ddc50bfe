/*
 * Wraps a panel for the protected-zone report. It copies the panel's name into Type, its loading
 * text into Name, and its address. It builds one ProtectedZone for every panel group, in group
 * order, with no filtering.
 */
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    internal sealed class ProtectedZonePanelReport : ViewModelBase
    {
        public ProtectedZonePanelReport(Panel panel)
        {
            Type = panel.Name;
            Name = panel.TextForLoading;
            Address = panel.AddressString;
            ProtectedZones = panel.Groups.Select(item => new ProtectedZone(item)).ToList();
        }

        public string Type { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public List<ProtectedZone> ProtectedZones { get; set; }
    }
}
