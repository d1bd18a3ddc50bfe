namespace TallaRen.Vesta.VestaSdk.Messages;

/// <summary>
/// Kind of a panel message; in archive records it is byte 4 &amp; 0x3F. None marks an unknown kind.
/// </summary>
public enum EMessageType
{
    None = 0,
    EvSystemChange = 1,
    EvDeviceChange = 2,
    EvLineChange = 3,
    EvPn3232Change = 4,
    EvIbutton = 5,
    EvZoneChange = 6,
    EvDefenceChange = 7,
    EvAnalogChange = 8,
    EvPanelChange = 9,
    EvDevcfgChange = 10
}
