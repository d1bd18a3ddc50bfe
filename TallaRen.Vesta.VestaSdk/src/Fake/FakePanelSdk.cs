/*
 * Implements IPanelSdk without hardware or a connection: Initialize creates a FakePanelMonitoring
 * and starts its loop, and GetEvents, GetMessages and GetMonitoringState forward to that object.
 * Those three need Initialize to have run first, because the field stays null until then. The TCP
 * setup and every zone, device and reset command return false. The other queries return empty
 * collections, an empty string, (0,0) or constant versions, and the load and name-update methods
 * do nothing. Dispose releases the monitoring object if one was created.
 */
using TallaRen.Vesta.VestaSdk.Elements;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Event;
using TallaRen.Vesta.VestaSdk.Messages;

namespace TallaRen.Vesta.VestaSdk.Fake
{
    public sealed class FakePanelSdk : IPanelSdk
    {
        /// <summary>
        /// Stays null until Initialize assigns it. Every forwarding method reads it directly.
        /// </summary>
        private FakePanelMonitoring? panelMonitoring;
        public void Dispose()
        {
            // The null-conditional call makes Dispose do nothing when Initialize never ran.
            panelMonitoring?.Dispose();
        }

        /// <summary>
        /// Ignores the port name, address, logger and isNeedGetStates, and always reports success
        /// after starting the monitoring loop.
        /// </summary>
        public bool Initialize(string portName, byte address, ILogger logger, bool isNeedGetStates = true)
        {
            panelMonitoring = new FakePanelMonitoring();
            panelMonitoring.InitLoop();

            return true;
        }

        /// <summary>
        /// Always reports failure and does not create the monitoring object, so the forwarding
        /// methods still need Initialize afterwards.
        /// </summary>
        public bool InitializeTCP(string ip, int port, byte address, ILogger logger)
        {
            return false;
        }

        /// <summary>
        /// Returns whatever change events the monitoring object has gathered. It throws
        /// NullReferenceException when Initialize has not run.
        /// </summary>
        public List<(EEventType, Event.Event)> GetEvents()
        {
            return panelMonitoring.GetChangeEvents();
        }

        /// <summary>
        /// Forwards to the monitoring object and has the same precondition as GetEvents.
        /// </summary>
        public List<(EMessageType, Message)> GetMessages()
        {
            return panelMonitoring.GetMessages();
        }

        /// <summary>
        /// Archive messages never come from the monitoring object; the result is a new empty list
        /// on every call.
        /// </summary>
        public List<(EMessageType, Message)> GetArchiveMessages()
        {
            return new List<(EMessageType, Message)>();
        }

        /// <summary>
        /// This command and all the following zone, device, notification and reset commands return
        /// false without changing any state.
        /// </summary>
        public bool ResetAlarmZone(int addressPanel, int addressZone) => false;

        public bool GetAlarmMessageZone(int addressPanel, int addressZone) => false;

        public bool GetDefectMessage() => false;

        public bool AutoOnZone(int addressPanel, int addressZone) => false;

        public bool AutoOffZone(int addressPanel, int addressZone) => false;

        public bool DelayedStartZone(int addressPanel, int addressZone) => false;

        public bool StartWithoutDelayZone(int addressPanel, int addressZone) => false;

        public bool SuspendLaunchZone(int addressPanel, int addressZone) => false;

        public bool BlockZone(int addressPanel, int addressZone) => false;

        public bool UnblockZone(int addressPanel, int addressZone) => false;

        public bool BlockDevice(int addressPanel, int addressDevice) => false;

        public bool UnblockDevice(int addressPanel, int addressDevice) => false;

        public bool TurnOnDevice(int addressPanel, int addressDevice) => false;

        public bool TurnOffDevice(int addressPanel, int addressDevice) => false;

        public bool DisableNotification() => false;

        public bool ResetDevice(int addressPanel, int addressDevice) => false;

        public bool ResetAll() => false;

        /// <summary>
        /// Echoes each requested serial with version and format both 666, e.g. [5, 9] gives
        /// (5,666,666) and (9,666,666); the sequence is lazy and reads the list when enumerated.
        /// </summary>
        public IEnumerable<(uint Id, uint Version, uint Format)> GetVersions(List<uint> serials)
        {
            return serials.Select(item => (item, (uint)666, (uint)666));
        }

        /// <summary>
        /// No device serials are produced, whatever the panel serial is.
        /// </summary>
        public IEnumerable<uint> GetDeviceSerials(uint panelSerial)
        {
            return new List<uint>();
        }

        public string GetAccessKey(uint panelSerial)
        {
            return "";
        }

        /// <summary>
        /// No duplicates are reported, because the result is always a new empty list.
        /// </summary>
        public List<Panel> CheckDuplicate()
        {
            return new List<Panel>();
        }

        public bool SetTime(DateTime dateTime)
        {
            return false;
        }

        /// <summary>
        /// This overload with panel id and days returns an empty list and does not touch the
        /// monitoring object, unlike the parameterless GetEvents.
        /// </summary>
        public List<(EMessageType, Message)> GetEvents(int panelId, int days)
        {
            return new List<(EMessageType, Message)>();
        }

        /// <summary>
        /// Both StartLoadEvent overloads and StopLoadEvent do nothing, so IsCollectEvent keeps
        /// returning false.
        /// </summary>
        public void StartLoadEvent(int panelId, DateTime dateTime)
        {

        }

        public void StartLoadEvent(int panelId, int countEvent)
        {

        }

        public void StopLoadEvent()
        {

        }

        public bool IsCollectEvent()
        {
            return false;
        }

        /// <summary>
        /// Returns a new empty dictionary, so callers get no analog readings for any address.
        /// </summary>
        public Dictionary<EAnalogType, byte> GetAnalogValue(int addressPanel, int addressDevice)
        {
            return new Dictionary<EAnalogType, byte>();
        }

        /// <summary>
        /// The name-update and device-type methods from here on do nothing, and IsUpdateName always
        /// returns false.
        /// </summary>
        public void UpdateNameDevice(int addressPanel, int addressDevice)
        {

        }

        public void UpdateNameZone(int addressPanel, int addressZone)
        {

        }

        public void UpdateNamePanel(int addressPanel)
        {

        }

        public void UpdateElementsName(int panelAddress)
        {

        }

        public void StopUpdateElementName()
        {
        }

        public void StartCollectDeviceType(int addressPanel)
        {

        }


        public void GetDeviceType(int addressPanel, int addressDevice)
        {

        }

        public void StopLoadDeviceType()
        {
        }

        public bool IsUpdateName()
        {
            return false;
        }

        /// <summary>
        /// Reports the monitoring object's state. It throws NullReferenceException when Initialize
        /// has not run.
        /// </summary>
        public EMonitoringState GetMonitoringState()
        {
            return panelMonitoring.GetMonitoringState();
        }

        /// <summary>
        /// Firmware and board version are both zero for any panel and device address.
        /// </summary>
        public (byte Firmware, byte BoardVersion) GetFirmwareBoardVersionValue(int addressPanel, int addressDevice)
        {
            return (0, 0);
        }
    }
}
