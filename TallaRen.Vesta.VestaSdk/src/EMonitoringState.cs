namespace TallaRen.Vesta.VestaSdk;

/// <summary>
/// What the monitoring loop is doing: Init while connecting and loading states, Connect once
/// loaded, or one of the read jobs (archive, names, device types).
/// </summary>
public enum EMonitoringState
{
    Init,
    NoConnect,
    Connect,
    ReadEvent,
    ReadText,
    ReadType
}
