namespace TallaRen.Vesta.VestaSdk.Elements;

/// <summary>
/// Block kind of a request sent in a data frame; the panel answers a request of kind N with a
/// block of kind N+1.
/// </summary>
public enum ECommand : byte
{
    FirstPackage = 0,
    GetDeviceState = 1,
    GetZoneState = 3,
    GetDeviceText = 8,
    GetZoneText = 10,
    PanelCommand = 12,
    GetEvent = 22,
    SetTime = 24,
    GetDeviceType = 33
}
