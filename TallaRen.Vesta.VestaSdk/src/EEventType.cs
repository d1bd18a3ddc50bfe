namespace TallaRen.Vesta.VestaSdk;

/// <summary>
/// Kind of an event queued by the monitoring; the event object is PanelEvent, DeviceEvent,
/// ZoneEvent, AnalogSignalEvent or a bare Event for NoConnect.
/// </summary>
public enum EEventType
{
    NoConnect,
    Panel,
    Device,
    Zone,
    AnalogSignal
}
