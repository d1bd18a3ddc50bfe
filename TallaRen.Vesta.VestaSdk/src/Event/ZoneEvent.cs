/*
 * Event describing a zone change on a panel, with the zone's old and new state, defect flag,
 * parameter and display text.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Event
{
    public sealed class ZoneEvent : Event
    {
        public byte PanelAddress { get; set; }
        public byte ZoneAddress { get; set; }
        public EZoneState? OldState { get; set; }
        public EZoneState? NewState { get; set; }
        public bool IsDefect { get; set; }
        public int Parameter { get; set; }
        public string TextForLoaded { get; set; } = string.Empty;
    }
}
