/*
 * Holds the settings of one zone of this kind. CheckSettings checks four of them: Tactic,
 * StateWhileReask, Blocked and ReaskTime. Each failed check adds a message made of the label,
 * ResManager.Value and the raw value. The messages come back inside ResManager.ZoneHasErrors with
 * the zone's Id, and an empty string means none failed.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums.Converter;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class ZKPS : XmlZone
{
    [Format(Format = 1)]
    public string Tactic { get; set; }

    [Format(Format = 1)]
    public string StateWhileReask { get; set; }

    [Format(Format = 1)]
    public string Blocked { get; set; }

    [Format(Format = 1)]
    public string ReaskTime { get; set; }

    [Format(Format = 1)]
    public string NextZoneInRoom { get; set; }

    [Format(Format = 1)]
    public long FlgIfAlarm { get; set; }

    [Format(Format = 1)]
    public long FlgIfAtten { get; set; }

    [Format(Format = 1)]
    public string ZoneIfAlarm { get; set; }

    [Format(Format = 1)]
    public string ZoneIfAtten { get; set; }

    public string CheckSettings()
    {
        var errors = new List<string>();
        var algorithm = Tactic;

        // Only the exact letters "A", "B" or "C" pass. Case matters, so "a" or null is reported.
        if (algorithm is not ("A" or "B" or "C"))
            errors.Add($"{ResManager.Algorithm} {ResManager.Value} {Tactic}");

        // The value must be one of the entries in the converter's EStateWhileReasks collection.
        if (!EStateWhileReaskConverter.EStateWhileReasks.Contains(StateWhileReask))
            errors.Add($"{ResManager.StateWhileReask} {ResManager.Value} {StateWhileReask}");

        var blocked = Blocked;

        if (!(blocked is "0" or "1"))
            errors.Add($"{ResManager.Blocked} {ResManager.Value} {Blocked}");

        // Null is reported, as is any value that parses above 255, such as "256".
        if (ReaskTime == null || int.TryParse(ReaskTime, out var n_ReaskTime) && n_ReaskTime > 255)
            errors.Add($"{ResManager.ReaskTime} {ResManager.Value} {ReaskTime}");

        return errors.Any()
            ? string.Format(ResManager.ZoneHasErrors, Id, string.Join(", ", errors))
            : string.Empty;
    }
}
