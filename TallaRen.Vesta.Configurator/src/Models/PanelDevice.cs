/*
 * Plain record of a device on a panel: its type, optional parent and element ids, number and
 * address.
 */
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Configurator.Models
{
    internal class PanelDevice
    {
        public EDeviceType Type { get; set; }
        public Guid? ParentId { get; set; }
        public Guid? ElementId { get; set; }
        public int Number { get; set; }
        public string Address { get; set; }
    }
}
