namespace TallaRen.Vesta.VestaSdk.Elements.State;

/// <summary>
/// Zone state, the low 5 bits of a zone status byte (bit 7 is the defect flag); UnknownState
/// stands for codes not listed here.
/// </summary>
public enum EZoneState
{
    Ok = 0,
    AutoOff = 1,
    AutoOn = 2,
    Attention = 3,
    Alarm = 4,
    AlarmAutoOff = 5,
    PauseCountdown = 6,
    DelayCountdown = 7,
    StartFail = 8,
    StartSuccess = 9,
    Blocked = 10,
    Init = 11,
    Activated = 12,
    NoActivated = 13,
    PauseCountdown2 = 14,
    DelayCountdown2 = 15,
    StartFail2 = 16,
    StartSuccess2 = 17,
    StopStart = 18,
    StopStart2 = 19,
    Unknown = 29,
    NotUsed = 30,
    UnknownState = 666
}
