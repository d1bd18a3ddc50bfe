namespace TallaRen.Vesta.VestaSdk.Elements.State;

/// <summary>
/// Device flags, the top 3 bits of a status byte.
/// </summary>
[Flags]
public enum EDeviceFlag
{
    Alarm = 0x20,
    Atten = 0x40,
    Defect = 0x80
}
