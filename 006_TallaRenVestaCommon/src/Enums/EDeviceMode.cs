namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Numbering does not follow EDeviceGroup: IC is 9 here but 0 there, and None is 7, not 0, so map
/// between the two by name, never by value.
/// </summary>
public enum EDeviceMode
{
    Panel = 0,
    Keyboard = 1,
    Exit = 2,
    Entry = 3,
    Detector = 4,
    Aspiration = 5,
    PowerSupply = 6,
    None = 7,
    EntryExit = 8,
    IC = 9
}
