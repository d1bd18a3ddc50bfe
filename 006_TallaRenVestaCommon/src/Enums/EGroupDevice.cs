namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// None is 0 and means the device is in neither group.
/// </summary>
public enum EGroupDevice
{
    None = 0,
    Entry = 1,
    Exit = 2
}
