namespace TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;

/// <summary>A condition: the element it watches and the state it waits for.</summary>
public class ConditionScriptElement : ScriptElement
{
    public EConditionScript EConditionScript { get; set; }
    public EDeviceScriptState DeviceScriptState { get; set; }
    public EZoneScriptState ZoneScriptState { get; set; }
    public EPanelScriptState PanelScriptState { get; set; }

    /// <summary>True while the condition does not name what it watches yet.</summary>
    public bool IsEmpty() => ConditionElement switch
    {
        EConditionElement.Device or EConditionElement.Zone => Element == null,
        EConditionElement.Timer or EConditionElement.Flag => Number < 1,
        EConditionElement.Tactic => Tactic == null,
        _ => false
    };
}
