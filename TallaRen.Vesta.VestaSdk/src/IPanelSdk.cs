/*
 * Declares what a program does with one panel link: open it over serial or TCP, collect queued
 * events and messages, send zone and device commands, and start or stop the archive, name and
 * device-type reads, whose progress GetMonitoringState reports as an EMonitoringState.
 */
using TallaRen.Vesta.VestaSdk.Elements;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Messages;

namespace TallaRen.Vesta.VestaSdk;

/// <summary>
/// Surface of a panel link, implemented by PanelSdk (serial/TCP) and Fake.FakePanelSdk.
/// </summary>
public interface IPanelSdk : IDisposable
{
    /// <summary>
    /// Only the serial variant takes isNeedGetStates, which defaults to true; the TCP variant takes
    /// an ip and port in place of the port name.
    /// </summary>
    bool Initialize(string portName, byte address, ILogger logger, bool isNeedGetStates = true);

    bool InitializeTCP(string ip, int port, byte address, ILogger logger);

    /// <summary>
    /// The EEventType of each pair tells which Event subclass to cast the event to.
    /// </summary>
    List<(EEventType, Event.Event)> GetEvents();

    List<(EMessageType, Message)> GetMessages();

    List<(EMessageType, Message)> GetArchiveMessages();

    /// <summary>
    /// Zone and device commands take the panel address and the element address as ints and return a
    /// bool.
    /// </summary>
    bool ResetAlarmZone(int addressPanel, int addressZone);

    bool GetAlarmMessageZone(int addressPanel, int addressZone);

    bool GetDefectMessage();

    bool AutoOnZone(int addressPanel, int addressZone);

    bool AutoOffZone(int addressPanel, int addressZone);

    bool DelayedStartZone(int addressPanel, int addressZone);

    bool StartWithoutDelayZone(int addressPanel, int addressZone);

    bool SuspendLaunchZone(int addressPanel, int addressZone);

    bool BlockZone(int addressPanel, int addressZone);

    bool UnblockZone(int addressPanel, int addressZone);

    bool BlockDevice(int addressPanel, int addressDevice);

    bool UnblockDevice(int addressPanel, int addressDevice);

    bool TurnOnDevice(int addressPanel, int addressDevice);

    bool TurnOffDevice(int addressPanel, int addressDevice);

    bool DisableNotification();

    bool ResetDevice(int addressPanel, int addressDevice);

    bool ResetAll();

    IEnumerable<(uint Id, uint Version, uint Format)> GetVersions(List<uint> serials);

    IEnumerable<uint> GetDeviceSerials(uint panelSerial);

    string GetAccessKey(uint panelSerial);

    List<Panel> CheckDuplicate();

    bool SetTime(DateTime dateTime);

    /// <summary>
    /// Unlike the parameterless GetEvents, this overload returns messages paired with their
    /// EMessageType, not events.
    /// </summary>
    List<(EMessageType, Message)> GetEvents(int panelId, int days);

    void StartLoadEvent(int panelId, DateTime dateTime);

    void StartLoadEvent(int panelId, int countEvent);

    void StopLoadEvent();

    /// <summary>
    /// Keys are the analog channels of EAnalogType; each value is a single byte.
    /// </summary>
    Dictionary<EAnalogType, byte> GetAnalogValue(int addressPanel, int addressDevice);

    (byte Firmware, byte BoardVersion) GetFirmwareBoardVersionValue(int addressPanel, int addressDevice);

    void UpdateNameDevice(int addressPanel, int addressDevice);

    void UpdateNameZone(int addressPanel, int addressZone);

    void UpdateNamePanel(int addressPanel);

    void UpdateElementsName(int panelAddress);

    void StopUpdateElementName();

    void StartCollectDeviceType(int addressPanel);

    void GetDeviceType(int addressPanel, int addressDevice);

    void StopLoadDeviceType();

    EMonitoringState GetMonitoringState();
}
