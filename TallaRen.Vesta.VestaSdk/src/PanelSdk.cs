/*
 * Public entry point that pairs a transport commander with a PanelMonitoring instance and forwards
 * calls to it. Initialize or InitializeTCP must run first: each disposes any previous pair, builds
 * a serial or TCP commander, creates monitoring over it, checks the connection and starts the
 * monitoring loop. Control commands become three-byte client packets sent through RunCommand,
 * which reports the outcome as a bool instead of throwing. Queries and the load and update calls
 * pass straight through to monitoring. Dispose releases monitoring before the commander it uses.
 */
namespace TallaRen.Vesta.VestaSdk
{
    using System;
    using System.Collections.Generic;
    using TallaRen.Vesta.VestaSdk.Elements;
    using TallaRen.Vesta.VestaSdk.Elements.State;
    using TallaRen.Vesta.VestaSdk.Event;
    using TallaRen.Vesta.VestaSdk.Messages;

    public sealed class PanelSdk : IPanelSdk
    {
        public const byte DefaultAddress = 0x3F;

        private PanelMonitoring panelMonitoring;

        private ICommander commander;

        /// <summary>
        /// Before the first Initialize both fields are null, and the null-conditional calls then do
        /// nothing. The fields are not cleared afterwards.
        /// </summary>
        public void Dispose()
        {
            this.panelMonitoring?.Dispose();
            this.commander?.Dispose();
        }

        public bool Initialize(string portName, byte address, ILogger logger, bool isNeedGetStates = true)
        {
            // The old pair is released before new objects take over the fields, so a second
            // Initialize does not leave the previous port or socket open.
            this.Dispose();
            this.commander = new SerialCommander(portName, logger);
            this.panelMonitoring = new PanelMonitoring(this.commander, address, logger, isNeedGetStates);
            // The connection check result is only returned. InitLoop runs either way, so
            // monitoring starts even when the first check failed.
            var result = this.panelMonitoring.CheckConnect();
            this.panelMonitoring.InitLoop();

            return result;
        }

        /// <summary>
        /// TCP counterpart of Initialize; calling either one again disposes the previous
        /// commander and monitoring before replacing the fields.
        /// </summary>
        public bool InitializeTCP(string ip, int port, byte address, ILogger logger)
        {
            this.Dispose();
            this.commander = new TCPCommander(ip, port, logger);
            // No state-request flag is passed here, unlike the serial path, so the choice is left
            // to PanelMonitoring's constructor.
            this.panelMonitoring = new PanelMonitoring(this.commander, address, logger);
            var result = this.panelMonitoring.CheckConnect();
            this.panelMonitoring.InitLoop();

            return result;
        }

        /// <summary>
        /// Like every forwarding method below, this dereferences panelMonitoring directly and
        /// throws NullReferenceException if neither Initialize method has run.
        /// </summary>
        public List<(EEventType, Event.Event)> GetEvents()
        {
            return this.panelMonitoring.GetChangeEvents();
        }

        public List<(EMessageType, Message)> GetMessages()
        {
            return this.panelMonitoring.GetMessages();
        }

        public List<(EMessageType, Message)> GetArchiveMessages()
        {
            return this.panelMonitoring.GetArchiveMessages();
        }

        public bool ResetAlarmZone(int addressPanel, int addressZone)
        {
            // Client packets are laid out as command code, element address (zone or device), then
            // panel address. The int addresses are truncated by the byte casts, so 300 becomes 44.
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 0, (byte)addressZone, (byte)addressPanel }));
        }

        public bool GetAlarmMessageZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 1, (byte)addressZone, (byte)addressPanel }));
        }

        public bool GetDefectMessage()
        {
            // Commands with no target send zero in both address bytes.
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 2, 0, 0 }));
        }

        public bool AutoOnZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 3, (byte)addressZone, (byte)addressPanel }));
        }

        public bool AutoOffZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 4, (byte)addressZone, (byte)addressPanel }));
        }

        public bool DelayedStartZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 5, (byte)addressZone, (byte)addressPanel }));
        }

        public bool StartWithoutDelayZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 6, (byte)addressZone, (byte)addressPanel }));
        }

        public bool SuspendLaunchZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 7, (byte)addressZone, (byte)addressPanel }));
        }

        public bool BlockZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 8, (byte)addressZone, (byte)addressPanel }));
        }

        public bool UnblockZone(int addressPanel, int addressZone)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 9, (byte)addressZone, (byte)addressPanel }));
        }

        public bool BlockDevice(int addressPanel, int addressDevice)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 10, (byte)addressDevice, (byte)addressPanel }));
        }

        public bool UnblockDevice(int addressPanel, int addressDevice)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 11, (byte)addressDevice, (byte)addressPanel }));
        }

        public bool TurnOnDevice(int addressPanel, int addressDevice)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 15, (byte)addressDevice, (byte)addressPanel }));
        }

        public bool TurnOffDevice(int addressPanel, int addressDevice)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 16, (byte)addressDevice, (byte)addressPanel }));
        }

        public bool DisableNotification()
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 12, 0, 0 }));
        }

        public bool ResetDevice(int addressPanel, int addressDevice)
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 14, (byte)addressDevice, (byte)addressPanel }));
        }

        /// <summary>
        /// Uses command code 0 with zero addresses, the same code ResetAlarmZone sends with a real
        /// zone and panel.
        /// </summary>
        public bool ResetAll()
        {
            return RunCommand(() => this.panelMonitoring.SendClientCommand(new List<byte> { 0, 0, 0 }));
        }

        public IEnumerable<(uint Id, uint Version, uint Format)> GetVersions(List<uint> serials)
        {
            return this.panelMonitoring.GetVersions(serials);
        }

        public IEnumerable<uint> GetDeviceSerials(uint panelSerial)
        {
            return this.panelMonitoring.GetDeviceSerials(panelSerial);
        }

        public string GetAccessKey(uint panelSerial)
        {
            return this.panelMonitoring.GetAccessKey(panelSerial);
        }

        public List<Panel> CheckDuplicate()
        {
            return this.panelMonitoring.CheckDuplicate();
        }

        public bool SetTime(DateTime dateTime)
        {
            // SetTime is wrapped like the client commands, so any failure comes back as false.
            return RunCommand(() => this.panelMonitoring.SetTime(dateTime));
        }

        public List<(EMessageType, Message)> GetEvents(int panelId, int days)
        {
            return this.panelMonitoring.GetEventsOffDays(panelId, days);
        }

        /// <summary>
        /// Not wrapped in RunCommand, so exceptions from monitoring reach the caller.
        /// </summary>
        public void StartLoadEvent(int panelId, DateTime dateTime)
        {
            panelMonitoring.StartLoadEvent(panelId, dateTime);
        }

        public void StartLoadEvent(int panelId, int countEvent)
        {
            panelMonitoring.StartLoadEvent(panelId, countEvent);
        }

        public void StopLoadEvent()
        {
            panelMonitoring.StopLoadEvent();
        }

        public Dictionary<EAnalogType, byte> GetAnalogValue(int addressPanel, int addressDevice)
        {
            return panelMonitoring.GetAnalogValue(addressPanel, addressDevice);
        }

        public (byte, byte) GetFirmwareBoardVersionValue(int addressPanel, int addressDevice)
        {
            return this.panelMonitoring.GetFirmwareBoardVersionValue(addressPanel, addressDevice);
        }

        public void UpdateNameDevice(int addressPanel, int addressDevice)
        {
            panelMonitoring.UpdateNameDevice(addressPanel, addressDevice);
        }

        public void UpdateNameZone(int addressPanel, int addressZone)
        {
            panelMonitoring.UpdateNameZone(addressPanel, addressZone);
        }

        public void UpdateNamePanel(int addressPanel)
        {
            panelMonitoring.UpdateNamePanel(addressPanel);
        }

        public void UpdateElementsName(int panelAddress)
        {
            panelMonitoring.UpdateElementsName(panelAddress);
        }

        public void StopUpdateElementName()
        {
            panelMonitoring.StopUpdateElementName();
        }

        public void StartCollectDeviceType(int addressPanel)
        {
            panelMonitoring.StartCollectDeviceType(addressPanel);
        }

        public void GetDeviceType(int addressPanel, int addressDevice)
        {
            panelMonitoring.GetDeviceType(addressPanel, addressDevice);
        }

        public void StopLoadDeviceType()
        {
            panelMonitoring.StopLoadDeviceType();
        }
        public EMonitoringState GetMonitoringState()
        {
            return this.panelMonitoring.GetMonitoringState();
        }
        /// <summary>
        /// Any exception thrown by the command, including SdkException for a failed connection or
        /// wrong answer, is turned into false without being logged or rethrown. Callers only learn
        /// that the command failed, not why.
        /// </summary>
        private static bool RunCommand(Action command)
        {
            try
            {
                command();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
