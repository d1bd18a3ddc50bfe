/*
 * Event carrying a dictionary of byte analog readings, keyed by analog type, for one device
 * address on a panel.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Event
{
    public class AnalogSignalEvent : Event
    {
        public byte PanelAddress { get; set; }
        public byte DeviceAddress { get; set; }
        public Dictionary<EAnalogType, byte> AnalogSignals { get; set; } = new Dictionary<EAnalogType, byte>();
    }
}
