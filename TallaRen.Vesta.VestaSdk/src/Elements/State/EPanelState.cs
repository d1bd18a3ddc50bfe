namespace TallaRen.Vesta.VestaSdk.Elements.State;

/// <summary>
/// Panel state flags: the low 16 bits come from the panel-state block (bytes 8-9, little-endian),
/// NotConnect and Init are set by the SDK side only.
/// </summary>
[Flags]
public enum EPanelState
{
    None = 0,
    Fire = 0x0001,
    Start = 0x0002,
    Stop = 0x0004,
    AutoOffPanel = 0x0008,
    Atten = 0x0010,
    ShortCircuitLine1 = 0x0020,
    ShortCircuitLine2 = 0x0040,
    BreakLine = 0x0080,
    LeakeLine = 0x0100,
    NotConnectRS1 = 0x0200,
    NotConnectRS2 = 0x0400,
    LostMainPower = 0x0800,
    LostReservPower = 0x1000,
    BreakRS = 0x2000,
    NotConnect = 0x10000,
    Init = 0x20000
}
