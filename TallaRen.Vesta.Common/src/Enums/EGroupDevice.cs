namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// None is 0 and means the device is in neither group.
/// </summary>
public enum EGroupDevice
{
    None = 0,
    Entry = 1,
    Exit = 2,

    // Used by the Configurator.
    Gate = 3,
    Output = 8,
    Relay = 11,
    Rpu = 12,
    Timers = 14
}
