namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Each member is one direction step.
/// </summary>
public enum EPassword
{
    Down = 0,
    Up = 1,
    Left = 2,
    Right = 3,

    // Used by the Configurator.
    Keyboard1 = 4
}
