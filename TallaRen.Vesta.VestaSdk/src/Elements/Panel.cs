/*
 * Mutable snapshot of one panel: address and serial, loading and response-wait flags, status
 * counters and fault flags, and the panel's device and zone lists. It also holds a raw data
 * buffer.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Elements
{
    public sealed class Panel
    {

        public string TextForLoaded { get; set; } = string.Empty;
        public string AccessKey { get; set; } = string.Empty;
        /// <summary>
        /// The constructor starts both lists empty and allocates a zeroed 1024-byte Data buffer, so
        /// a new panel never has null collections.
        /// </summary>
        public Panel()
        {
            Devices = new List<Device>();
            Zones = new List<Zone>();
            Data = new byte[1024];
        }
        public byte Address { get; set; }
        public uint Serial { get; set; }
        public uint? NextSerial { get; set; }
        public bool ZoneLoaded { get; set; }
        public bool DeviceLoaded { get; set; }
        public bool WaitResponse { get; set; }
        public byte WaitResponseAddress { get; set; }
        public bool PanelLoading { get; set; }
        /// <summary>
        /// Version and Format can be set only inside this assembly; other callers can only read
        /// them.
        /// </summary>
        public uint Version { get; internal set; }
        public uint Format { get; internal set; }
        public bool IsPanel { get; set; }
        public EPanelState States { get; set; }
        /// <summary>
        /// Devices and Zones have internal setters, so outside code edits the existing lists in
        /// place and cannot swap them.
        /// </summary>
        public List<Device> Devices { get; internal set; }
        public List<Zone> Zones { get; internal set; }
        public int AlarmCount { get; set; }
        public int DefectCount { get; set; }
        public int BlockedCount { get; set; }
        public bool IsLossMainPower { get; set; }
        public bool IsLossReservePower { get; set; }
        public bool IsAccessLevel2 { get; set; }
        public bool IsWriteConfig { get; set; }
        public bool IsConfigHasError { get; set; }
        public bool IsLossConnectRS1 { get; set; }
        public bool IsLossConnectRS2 { get; set; }
        public bool PowerOn { get; set; }
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// Built on each read from the current Serial, for example Serial 4711 gives "Panel4711",
        /// so it changes whenever Serial is reassigned.
        /// </summary>
        public string ElementId => "Panel" + this.Serial;
        public int Memory { get; set; }
        public byte[] Data { get; set; }
    }
}
