/*
 * Holds the settings of one zone of this kind, each tagged with a Format attribute. CheckSettings
 * adds one message for each rule that fails and returns them inside ResManager.ZoneHasErrors with
 * the zone's Id, or string.Empty when none fails. The delays are parsed strictly, so text that is
 * not a number is reported as well.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class ONOFF : XmlZone
{
    [Format(Format = 1)]
    public string Blocked { get; set; }

    [Format(Format = 1)]
    public long StartFromFlg { get; set; }

    [Format(Format = 1)]
    public string StartFromZone { get; set; }

    [Format(Format = 1)]
    public long StopFromFlg { get; set; }

    [Format(Format = 1)]
    public string StopFromZone { get; set; }

    [Format(Format = 1)]
    public long FlgIfStart { get; set; }

    [Format(Format = 1)]
    public string StartDelay { get; set; }

    [Format(Format = 1)]
    public string StopDelay { get; set; }

    [Format(Format = 1)]
    public string InitOn { get; set; }

    [Format(Format = 1)]
    public string StopIfNoStart { get; set; }

    [Format(Format = 1)]
    public string IgnoreReset { get; set; }

    public string CheckSettings()
    {
        var errors = new List<string>();

        // Only the exact strings "0" and "1" pass for Blocked and for the switches below, which
        // reuse this local. A null value is reported.
        var blocked = Blocked;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.BlockedGroup} {ResManager.Value} {Blocked}");

        // StartDelay and StopDelay must be numbers from 0 to 255.
        if (StartDelay == null || !int.TryParse(StartDelay, out var n_StartDelay) || n_StartDelay < 0 || n_StartDelay > 255)
            errors.Add($"{ResManager.StartDelayGroup} {ResManager.Value} {StartDelay}");

        // For example, "256" and "-1" each add a StopDelayGroup message, and "abc" fails the parse
        // and is reported too.
        if (StopDelay == null || !int.TryParse(StopDelay, out var n_StopDelay) || n_StopDelay < 0 || n_StopDelay > 255)
            errors.Add($"{ResManager.StopDelayGroup} {ResManager.Value} {StopDelay}");

        blocked = InitOn;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.InitOn} {ResManager.Value} {InitOn}");

        blocked = StopIfNoStart;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.StopIfNoStart} {ResManager.Value} {StopIfNoStart}");

        blocked = IgnoreReset;

        if (!(blocked == "0" || blocked == "1"))
            errors.Add($"{ResManager.IgnoreReset} {ResManager.Value} {IgnoreReset}");

        // The messages are joined with ", " inside the ZoneHasErrors format together with Id. An
        // empty string means every check passed.
        return errors.Any()
            ? string.Format(ResManager.ZoneHasErrors, Id, string.Join(", ", errors))
            : string.Empty;
    }
}
