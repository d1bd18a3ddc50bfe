/*
 * Holds the settings of an output device: its trigger signal, active and passive modes, power-on
 * and power-off behaviour, timings and failure flags. CopySetting copies each of the fifteen
 * settings declared here from another exit device and leaves the members inherited from Device as
 * they are.
 */
namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Output device and when and how it switches.</summary>
public class ExitDevice : Device, ICopySettings<ExitDevice>
{
    public EExitTypeSignal Signal { get; set; }
    /// <summary>
    /// The two modes and the three NoFailure flags are nullable, and CopySetting carries a null
    /// over as null, not as a default.
    /// </summary>
    public EExitMode? ActiveMode { get; set; }
    public EExitMode? PassiveMode { get; set; }
    public EPower PowerOn { get; set; }
    public EPower PowerOff { get; set; }
    public int ActiveTime { get; set; }
    public int StartStage { get; set; }
    public int FailureDelay { get; set; }
    public int FailureOffDelay { get; set; }
    public int NoAnswerDelay { get; set; }
    public bool AutoOffIfBad { get; set; }
    public bool NoBadToZone { get; set; }
    public bool? NoFailureIfOff { get; set; }
    public bool? NoFailureIfOn { get; set; }
    public bool? NoFailureIfZoneAlarm { get; set; }

    /// <summary>Takes over the output settings of another device.</summary>
    public virtual void CopySetting(ExitDevice element)
    {
        // A null element throws here, before any setting is written.
        Signal = element.Signal;
        ActiveMode = element.ActiveMode;
        PassiveMode = element.PassiveMode;
        PowerOn = element.PowerOn;
        PowerOff = element.PowerOff;
        ActiveTime = element.ActiveTime;
        StartStage = element.StartStage;
        FailureDelay = element.FailureDelay;
        FailureOffDelay = element.FailureOffDelay;
        NoAnswerDelay = element.NoAnswerDelay;
        AutoOffIfBad = element.AutoOffIfBad;
        NoBadToZone = element.NoBadToZone;
        NoFailureIfOff = element.NoFailureIfOff;
        NoFailureIfOn = element.NoFailureIfOn;
        NoFailureIfZoneAlarm = element.NoFailureIfZoneAlarm;
    }
}
