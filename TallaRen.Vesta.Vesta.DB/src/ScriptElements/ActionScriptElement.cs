namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

/// <summary>What a script does when its conditions hold, and on which element.</summary>
public class ActionScriptElement : ScriptElement
{
    public EActionScript EActionScript { get; set; }

    /// <summary>Timer interval in seconds.</summary>
    public int Interval { get; set; }
}
