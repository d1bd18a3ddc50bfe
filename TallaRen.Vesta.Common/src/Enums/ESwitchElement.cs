namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// None is 0. Only devices and zones can be chosen.
/// </summary>
public enum ESwitchElement
{
    None = 0,
    Device = 1,
    Zone = 2,

    // Used by the Configurator.
    Devices = Device,
    Zones = Zone
}
