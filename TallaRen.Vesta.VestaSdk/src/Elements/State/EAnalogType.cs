namespace TallaRen.Vesta.VestaSdk.Elements.State;

/// <summary>
/// Analog channel of a device, the channel byte of an analog-value record.
/// </summary>
public enum EAnalogType : byte
{
    TEMPERATURE = 1,
    SMOKELEVEL = 2,
    DUSTINESSLEVEL = 3,
    IPDL = 4,
    AMK_STATE = 5
}
