/*
 * Holds the settings of one zone of this kind for the builder XML and checks them. Each setting
 * carries a Format attribute, and StartDelay2 and StartDelay3 also carry a default of "0" and a
 * display name taken from ResManager. CheckSettings reads the current property values and adds one
 * message for each check that fails. It then folds the messages into one ResManager.ZoneHasErrors
 * text that names the zone's Id, so an empty result means no check failed. Only some settings are
 * checked: the 0/1 switches, the delays, and the step and success times.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class APT : XmlZone
{
    [Format(Format = 1)]
    public string Blocked { get; set; }

    [Format(Format = 1)]
    public long StartFromFlg { get; set; }

    [Format(Format = 1)]
    public long FlgIfStart { get; set; }

    [Format(Format = 1)]
    public long BlockStartFlg { get; set; }

    [Format(Format = 1)]
    public string StartDelay { get; set; }

    /// <summary>
    /// Unlike StartDelay, a null value here passes CheckSettings.
    /// </summary>
    [Format(Format = 3)]
    [DefaultValue("0")]
    [Display(Name = nameof(ResManager.StartDelay2Group), ResourceType = typeof(ResManager))]
    public string StartDelay2 { get; set; }

    [Format(Format = 3)]
    [DefaultValue("0")]
    [Display(Name = nameof(ResManager.StartDelay3Group), ResourceType = typeof(ResManager))]
    public string StartDelay3 { get; set; }

    [Format(Format = 1)]
    public string StartStepTime { get; set; }

    [Format(Format = 1)]
    public string StartStepCount { get; set; }

    [Format(Format = 1)]
    public string StartSuccessTime { get; set; }

    [Format(Format = 1)]
    public string AutoOnInit { get; set; }

    [Format(Format = 1)]
    public string IsSoundZone { get; set; }

    [Format(Format = 1)]
    public string IsSmokeZone { get; set; }

    [Format(Format = 1)]
    public string SkipStartMsg { get; set; }

    [Format(Format = 1)]
    public string StopIfStartReserve { get; set; }

    [Format(Format = 1)]
    public string StartReserveIfSuccessOff { get; set; }

    [Format(Format = 1)]
    public string RestoreAutoOnDoor { get; set; }

    [Format(Format = 1)]
    public string FailureIfReserveFailure { get; set; }

    [Format(Format = 1)]
    public string FailureIfAuxFailure { get; set; }

    public string ZoneIfStart { get; set; }

    [Format(Format = 1)]
    public string ReserveZone { get; set; }

    [Format(Format = 1)]
    public string ResumeStartOnDoor { get; set; }

    [Format(Format = 1)]
    public string ResumeStartRestart { get; set; }

    [Format(Format = 1)]
    public byte Type { get; set; }

    /// <summary>
    /// Each message is built from the setting's label, ResManager.Value and the raw value. For
    /// example, Blocked set to "2" adds "&lt;BlockedGroup&gt; &lt;Value&gt; 2". Messages appear in
    /// the order the checks run below.
    /// </summary>
    public string CheckSettings()
    {
        var errors = new List<string>();

        // This local is reused for every 0/1 switch below. Only the exact strings "0" and "1"
        // pass, so null, "" or "true" each add a message.
        var blocked = Blocked;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.BlockedGroup} {ResManager.Value} {Blocked}");

        // A null value is reported, and so is a value that parses above 255: "300" fails while
        // "200" passes.
        if (StartDelay == null || int.TryParse(StartDelay, out var n_StartDelay) && n_StartDelay > 255)
            errors.Add($"{ResManager.StartDelayGroup} {ResManager.Value} {StartDelay}");

        // The extra delays are optional. Null skips the check, and only a parsed value above 255
        // is reported.
        if (StartDelay2 != null && int.TryParse(StartDelay2, out var n_StartDelay2) && n_StartDelay2 > 255)
            errors.Add($"{ResManager.StartDelay2Group} {ResManager.Value} {StartDelay2}");

        if (StartDelay3 != null && int.TryParse(StartDelay3, out var n_StartDelay3) && n_StartDelay3 > 255)
            errors.Add($"{ResManager.StartDelay3Group} {ResManager.Value} {StartDelay3}");

        // The step time, step count and success time share a ceiling of 15. Null or "16" is
        // reported, while "15" passes.
        if (StartStepTime == null || int.TryParse(StartStepTime, out var n_StartStepTime) && n_StartStepTime > 15)
            errors.Add($"{ResManager.StartStepTime} {ResManager.Value} {StartStepTime}");

        if (StartStepCount == null || int.TryParse(StartStepCount, out var n_StartStepCount) && n_StartStepCount > 15)
            errors.Add($"{ResManager.StartStepCount} {ResManager.Value} {StartStepCount}");

        if (StartSuccessTime == null || int.TryParse(StartSuccessTime, out var n_StartSuccessTime) && n_StartSuccessTime > 15)
            errors.Add($"{ResManager.StartSuccessTime} {ResManager.Value} {StartSuccessTime}");

        blocked = AutoOnInit;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.AutoOnInit} {ResManager.Value} {AutoOnInit}");

        blocked = SkipStartMsg;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.SkipStartMsg} {ResManager.Value} {SkipStartMsg}");

        blocked = StopIfStartReserve;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.StopIfStartReserve} {ResManager.Value} {StopIfStartReserve}");

        blocked = StartReserveIfSuccessOff;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.StartReserveIfSuccessOff} {ResManager.Value} {StartReserveIfSuccessOff}");

        blocked = RestoreAutoOnDoor;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.RestoreAutoOnDoor} {ResManager.Value} {RestoreAutoOnDoor}");

        blocked = FailureIfReserveFailure;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.StopIfStartReserve} {ResManager.Value} {FailureIfReserveFailure}");

        blocked = FailureIfAuxFailure;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.FailureIfAuxFailure} {ResManager.Value} {FailureIfAuxFailure}");

        // The messages are joined with ", " and passed with Id into the ZoneHasErrors format. With
        // no messages the result is string.Empty.
        return errors.Any()
            ? string.Format(ResManager.ZoneHasErrors, Id, string.Join(", ", errors))
            : string.Empty;
    }
}
