/*
 * Wraps a panel for the fire-zone report. It copies the panel's name into Type, its loading text
 * into Name, and its address. It builds one FireZone for each ray of type Zone, in the panel's ray
 * order, and skips all other ray types.
 */
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    internal sealed class FireZonePanelReport : ViewModelBase
    {
        public FireZonePanelReport(Panel panel)
        {
            Type = panel.Name;
            Name = panel.TextForLoading;
            Address = panel.AddressString;
            FireZones = panel.Rays.Where(item => item.ERayType == Common.Enums.ERayType.Zone).Select(item => new FireZone(item)).ToList();
        }

        public string Type { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public List<FireZone> FireZones { get; set; }
    }
}
