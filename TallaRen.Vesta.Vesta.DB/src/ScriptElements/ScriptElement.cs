namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

/// <summary>
/// Node of a script: a condition, an AND/OR group of nodes, or an action. What it points at is
/// told by <see cref="ConditionElement"/>; devices and zones are reached through their logical
/// element, whose dotted address starts with the address of their panel.
/// </summary>
public abstract class ScriptElement
{
    public EConditionElement ConditionElement { get; set; }

    public LogicalElement? Element { get; set; }

    /// <summary>Timer or flag number, counted from 1.</summary>
    public int Number { get; set; }

    public Tactic? Tactic { get; set; }

    /// <summary>
    /// True when the element belongs to the given panel: a device or zone of it, the panel itself
    /// (or no panel named), a tactic of it; timers and flags are every panel's own.
    /// </summary>
    public bool IsNeedPanelAction(IAddress panel) => ConditionElement switch
    {
        EConditionElement.Device or EConditionElement.Zone =>
            Element?.Address?.Split('.').First() == panel.AddressString,
        EConditionElement.Panel => Element == null || Element.Address == panel.AddressString,
        EConditionElement.Tactic => Tactic != null && (Tactic.ParentPanel == null || Tactic.ParentPanel.AddressString == panel.AddressString),
        _ => true
    };
}
