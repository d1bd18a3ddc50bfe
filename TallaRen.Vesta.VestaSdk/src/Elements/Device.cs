/*
 * Mutable record of one device on a panel: its addresses, optional state and flag, identification
 * bytes, type, analog readings and display text.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Elements
{
    public sealed class Device
    {
        public byte Address { get; set; }
        public byte PanelAddress { get; set; }
        public EDeviceState? State { get; set; }
        public EDeviceFlag? Flag { get; set; }
        public byte Parameter { get; set; }
        public byte Firmware { get; set; }
        public byte BoardVersion { get; set; }
        public uint? Serial { get; set; }
        public EPollerDeviceType DeviceType { get; set; }
        /// <summary>
        /// Get-only and created empty, so callers fill or clear this one dictionary rather than
        /// replacing it; each analog type keeps one byte value.
        /// </summary>
        public Dictionary<EAnalogType, byte> AnalogSignals { get; } = new Dictionary<EAnalogType, byte>();
        public string TextForLoaded { get; set; } = string.Empty;
    }
}
