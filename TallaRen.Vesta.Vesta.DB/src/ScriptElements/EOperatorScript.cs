/*
 * Joining operator of a LogicOperatorScriptElement over its child nodes.
 */
namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

public enum EOperatorScript
{
    And = 0,
    Or = 1
}
