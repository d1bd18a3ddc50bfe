/*
 * Event describing a change on one device, with old and new state and flag, plus its type, serial,
 * analog readings and display text.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Event
{
    public sealed class DeviceEvent : Event
    {
        public byte PanelAddress { get; set; }
        public byte DeviceAddress { get; set; }
        /// <summary>
        /// The old and new values are nullable, so a missing earlier value can be told apart from a
        /// real state or flag.
        /// </summary>
        public EDeviceState? OldState { get; set; }
        public EDeviceState? NewState { get; set; }
        public EDeviceFlag? OldFlag { get; set; }
        public EDeviceFlag? NewFlag { get; set; }
        public EPollerDeviceType DeviceType { get; set; }
        public uint? Serial { get; set; }
        public Dictionary<EAnalogType, byte> AnalogSignals { get; set; } = new Dictionary<EAnalogType, byte>();
        public string TextForLoaded { get; set; } = string.Empty;
    }
}
