/*
 * Holds the settings of an input device: the kind of input and signal, how alarm, break and short
 * are handled, five delays and six flags. CopySetting copies each of the sixteen settings declared
 * here from another entry device and leaves the members inherited from Device as they are.
 */
namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Input device (an input module or a detector) and how it reports.</summary>
public class EntryDevice : Device, ICopySettings<EntryDevice>
{
    public ETypeEntry TypeEntry { get; set; }
    public EEntryTypeSignal TypeSignal { get; set; }
    public EAlarm EAlarm { get; set; }
    public EBreak EBreak { get; set; }
    public EShort EShort { get; set; }
    /// <summary>
    /// The delays are plain integers, and nothing here bounds them or checks their sign.
    /// </summary>
    public int AlarmDelay { get; set; }
    public int AlarmOffDelay { get; set; }
    public int FailureDelay { get; set; }
    public int FailureOffDelay { get; set; }
    public int NoAnswerDelay { get; set; }
    public bool EnableAlarmAfterBad { get; set; }
    public bool EnableAutoRearm { get; set; }
    public bool EnableResetShl { get; set; }
    public bool InvertAlarm { get; set; }
    public bool NoBadIfZoneAlarm { get; set; }
    public bool NoBadToZone { get; set; }

    /// <summary>Takes over the input settings of another device.</summary>
    public virtual void CopySetting(EntryDevice element)
    {
        // A null element throws on this first read, before any setting is written, so a null
        // source never leaves the device half copied.
        TypeEntry = element.TypeEntry;
        TypeSignal = element.TypeSignal;
        EAlarm = element.EAlarm;
        EBreak = element.EBreak;
        EShort = element.EShort;
        AlarmDelay = element.AlarmDelay;
        AlarmOffDelay = element.AlarmOffDelay;
        FailureDelay = element.FailureDelay;
        FailureOffDelay = element.FailureOffDelay;
        NoAnswerDelay = element.NoAnswerDelay;
        EnableAlarmAfterBad = element.EnableAlarmAfterBad;
        EnableAutoRearm = element.EnableAutoRearm;
        EnableResetShl = element.EnableResetShl;
        InvertAlarm = element.InvertAlarm;
        NoBadIfZoneAlarm = element.NoBadIfZoneAlarm;
        NoBadToZone = element.NoBadToZone;
    }
}
