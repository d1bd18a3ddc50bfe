namespace TallaRen.Vesta.VestaSdk.Elements.State;

/// <summary>
/// Device state, the low 5 bits of a status byte; UnknownState stands for codes not listed here.
/// </summary>
public enum EDeviceState
{
    Ok = 0,
    NotConnect = 1,
    Dust = 2,
    BadNet = 3,
    BadNetCs = 4,
    BadNetBrake = 5,
    Test = 6,
    PreDust = 7,
    ReRequest = 8,
    ExitActive = 9,
    ExitOff = 10,
    Bad = 11,
    Block = 12,
    UnknownType = 13,
    Init = 14,
    FireIp = 15,
    Alarm = 16,
    NoPower = 17,
    FailAddress = 18,
    UnknownProtocol = 19,
    DoesntWork = 20,
    Undefined = 29,
    CodeState = 30,
    NotPolled = 31,
    UnknownState = 666
}
