namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// This enum has no Display attributes. Input is 0.
/// </summary>
public enum ETypeTacticElement
{
    Input = 0,
    Output = 1,
    Block = 2
}
