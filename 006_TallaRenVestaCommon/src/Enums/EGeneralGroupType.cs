namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// This enum has no Display attributes, so any UI that shows it uses the member names as they are.
/// </summary>
public enum EGeneralGroupType
{
    Start = 0,
    StartOrFire = 1,
    Fire = 2,
    Failure = 3,

    // The names the initializer and the views use for the same four groups.
    GeneralStart = Start,
    GeneralStartOrFire = StartOrFire,
    GeneralFire = Fire,
    GeneralFailure = Failure,

    // Used by the Configurator.
    Alarm = 4,
    FireFighting = 5,
    Test = 6,
    Warning = 7
}
