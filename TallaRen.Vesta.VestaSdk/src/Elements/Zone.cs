/*
 * Mutable record of one zone on a panel: zone and panel address, optional state, defect flag,
 * parameter and display text.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Elements
{
    public sealed class Zone
    {
        public byte Address { get; set; }
        public byte PanelAddress { get; set; }
        public EZoneState? State { get; set; }
        public bool IsDefect { get; set; }
        public int Parameter { get; set; }
        public string TextForLoaded { get; set; } = string.Empty;
    }
}
