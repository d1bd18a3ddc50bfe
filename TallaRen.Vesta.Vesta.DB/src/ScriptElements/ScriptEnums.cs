namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

/// <summary>Whether a condition waits for the state or for its absence.</summary>
public enum EConditionScript
{
    Is = 0,
    IsNot = 1
}

public enum EDeviceScriptState
{
    On = 0,
    Off = 1,
    Fire = 2,
    Failure = 3
}

public enum EZoneScriptState
{
    Norm = 0,
    Attention = 1,
    Fire = 2,
    Start = 3,
    Failure = 4
}

public enum EPanelScriptState
{
    Norm = 0,
    Fire = 1,
    Failure = 2,
    NoLink = 3
}

public enum EActionScript
{
    On = 0,
    Off = 1,
    Start = 2,
    Stop = 3,
    Reset = 4
}

/// <summary>
/// The words of the panel script. A condition on an element of another panel is prefixed "net_",
/// as the panel then reads the state over the network.
/// </summary>
public static class ScriptEnumExtensions
{
    public static string GetConditionScriptString(this EConditionScript value, bool isThisPanel) =>
        (isThisPanel ? string.Empty : "net_") + (value == EConditionScript.Is ? "if" : "ifnot");

    public static string GetDeviceScriptStateString(this EDeviceScriptState value) => value.ToString().ToLowerInvariant();

    public static string GetZoneScriptStateString(this EZoneScriptState value) => value.ToString().ToLowerInvariant();

    public static string GetPanelScriptStateString(this EPanelScriptState value) => value.ToString().ToLowerInvariant();

    public static string GetActionScriptString(this EActionScript value) => value.ToString().ToLowerInvariant();
}
