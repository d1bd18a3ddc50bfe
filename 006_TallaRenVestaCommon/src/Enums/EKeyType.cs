using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// This enum has no Display attributes. None is 0 and is the default.
/// </summary>
public enum EKeyType
{
    None = 0,
    Reset = 1,
    Test = 2, 
    ResetSection = 3,
    StartSection = 4,
    StopSection = 5,
    AutoOffSection = 6,
    AutoOnSection = 7,

    // Used by the Configurator.
    AddresMinus1 = 8,
    AddresMinus2 = 9,
    Address0 = 10,
    AddressReset = 11,
    Default = 12,
    Green = 13,
    Key = 14,
    PowerSupply = 15,
    Radio = 16,
    Red = 17,
    Start = 18,
    Stop = 19
}
