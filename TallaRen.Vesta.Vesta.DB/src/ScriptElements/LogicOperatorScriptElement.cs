namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

/// <summary>AND or OR of the nodes below it.</summary>
public class LogicOperatorScriptElement : ScriptElement
{
    public EOperatorScript OperatorScript { get; set; }

    public List<ScriptElement> ScriptElements { get; set; } = new();
}
