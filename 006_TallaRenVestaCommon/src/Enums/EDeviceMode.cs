namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Numbering does not follow EDeviceGroup: IC is 9 here but 0 there, and None is 7, not 0, so map
/// between the two by name, never by value.
/// </summary>
public enum EDeviceMode
{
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
    Autonomous = 11,
    Backup = 12,
    Bistable = 13,
    Buzz = 14,
    Bypass = 15,
    Cancel = 16,
    Control = 17,
    ControlAndPower = 18,
    Controller = 19,
    Delay = 20,
    DoubleDelay = 21,
    Drivers = 22,
    EntryControl = 23,
    ExitControl = 24,
    Extender = 25,
    Fcm = 26,
    FireIndicator = 27,
    Group = 28,
    HasBrokenCheck = 29,
    HasEntry = 30,
    HasPowerSupply = 31,
    HasSupply = 32,
    Input = 33,
    InputRemote = 34,
    Ipdl = 35,
    Isr = 36,
    Laser = 37,
    Light = 38,
    Local = 39,
    Loop = 40,
    LoopDetector = 41,
    LoopDevice = 42,
    Nita = 47,
    Output = 48,
    OutputFire = 49,
    OutputSignal = 50,
    OutputSignalRemote = 51,
    ProPlus485 = 53,
    Protect = 54,
    RADIO = 55,
    Regional = 56,
    Section = 57,
    Smoke = 58,
    Standalone = 59,
    Standard = 60,
    ThirdParty = 61,
    Traffic = 62,
    Zio = 63
}
