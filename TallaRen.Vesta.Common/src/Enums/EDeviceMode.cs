/*
 * Device operating modes are plain numbers with no Display attributes, so DataAnnotations supplies
 * no localized names for them.
 */
namespace TallaRen.Vesta.Common.Enums;

public enum EDeviceMode
{
    /// <summary>
    /// Values are explicit and leave gaps, such as 11 after PowerModule's 10, so neighboring
    /// members need not differ by one.
    /// </summary>
    Panel = 0,
    Keyboard = 1,
    Exit = 2,
    Entry = 3,
    Detector = 4,
    Aspiration = 5,
    PowerSupply = 6,
    None = 7,
    EntryExit = 8,
    IC = 9,

    /// <summary>A power module: its outputs follow its power supply mode.</summary>
    PowerModule = 10,

    // Used by the Configurator.
    Backup = 12,
    Bistable = 13,
    Delay = 20,
    DoubleDelay = 21,
    Drivers = 22,
    Extender = 25,
    Fcm = 26,
    Group = 28,
    HasPowerSupply = 31,
    Input = 33,
    InputRemote = 34,
    Isr = 36,
    Laser = 37,
    Light = 38,
    Loop = 40,
    Output = 48,
    OutputFire = 49,
    OutputSignal = 50,
    OutputSignalRemote = 51,
    ProPlus485 = 53,
    RADIO = 55,
    Regional = 56,
    Section = 57,
    Standalone = 59,
    ThirdParty = 61
}
