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

    // Used by the Configurator: the keys of a keyboard under the names its code gives them (a
    // numbered key, the section keys), and the other key kinds.
    Address0 = None,
    Default = None,
    Key = None,
    AddressReset = ResetSection,
    Start = StartSection,
    Stop = StopSection,
    AddresMinus1 = AutoOffSection,
    AddresMinus2 = AutoOnSection,
    Green = 8,
    PowerSupply = 9,
    Radio = 10,
    Red = 11
}
