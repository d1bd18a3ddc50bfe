namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

/// <summary>What a script node points at.</summary>
public enum EConditionElement
{
    Device = 0,
    Zone = 1,
    Panel = 2,
    Timer = 3,
    Flag = 4,
    Tactic = 5
}
