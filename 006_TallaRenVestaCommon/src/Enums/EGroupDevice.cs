namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// None is 0 and means the device is in neither group.
/// </summary>
public enum EGroupDevice
{
    None = 0,
    Entry = 1,
    Exit = 2,

    // The names the initializer and the views use for the two branches of a group.
    EntryDevice = Entry,
    ExitDevice = Exit,

    // Used by the Configurator.
    EntryZone = Entry,
    ExitDevices = Exit,
    ExitZone = Exit,
    Gate = 3,
    GroupDevice = 4,
    Indev = 5,
    InputDevices = Entry,
    Load = 6,
    Outdev = 7,
    Output = 8,
    Own = 9,
    PartitionRay = 10,
    Relay = 11,
    Rpu = 12,
    Switch = 13,
    Timers = 14,
    Transit = 15,
    Zkps = 16,
    ZoneSignal = 17
}
