/*
 * Holds one device entry's settings as strings and checks some of them in CheckSettings.
 * CheckSettings overrides the XmlDevice method, so a caller holding an XmlDevice reference, such
 * as an item in PanelConfig.Devices, reaches this version. Only Signal and the five delay fields
 * are checked. Errors are gathered in the order of the checks and joined into one DeviceHasErrors
 * message, and an empty string means every check passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums.Converter;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class DeviceEntry : XmlDevice
{
    [Format(Format = 1)]
    public string AlarmDelay { get; set; }

    [Format(Format = 1)]
    public string AlarmOffDelay { get; set; }

    [Format(Format = 1)]
    public string FailureDelay { get; set; }

    [Format(Format = 1)]
    public string FailureOffDelay { get; set; }

    [Format(Format = 1)]
    public string NoAnswerDelay { get; set; }

    /// <summary>
    /// CheckSettings checks none of the string properties from here to SlowComp, so any text, null
    /// included, passes validation.
    /// </summary>
    [Format(Format = 1)]
    public string EnableAlarmAfterBad { get; set; }

    [Format(Format = 1)]
    public string EnableAutoRearm { get; set; }

    [Format(Format = 1)]
    public string BreakIsOk { get; set; }

    [Format(Format = 1)]
    public string BreakIsAlarm { get; set; }

    [Format(Format = 1)]
    public string ShortIsOk { get; set; }

    [Format(Format = 1)]
    public string ShortIsAlarm { get; set; }

    [Format(Format = 1)]
    public string AlarmIsBad { get; set; }

    [Format(Format = 1)]
    public string InvertAlarm { get; set; }

    [Format(Format = 1)]
    public string Fire2IfAlarm { get; set; }

    [Format(Format = 1)]
    public string AttenIsAlarm { get; set; }

    [Format(Format = 1)]
    public string AttenIsBad { get; set; }

    [Format(Format = 1)]
    public string AttenIsOk { get; set; }

    [Format(Format = 1)]
    public string EnableResetShl { get; set; }

    [Format(Format = 1)]
    public string NoBadIfZoneAlarm { get; set; }

    [Format(Format = 1)]
    public string NoBadToZone { get; set; }

    [Format(Format = 1)]
    public string LeoType { get; set; }

    [Format(Format = 1)]
    public string TermFire { get; set; }

    [Format(Format = 1)]
    public string RiseFire { get; set; }

    [Format(Format = 1)]
    public string Mode { get; set; }

    [Format(Format = 1)]
    public string PreSmokeDay { get; set; }

    [Format(Format = 1)]
    public string SmokeDay { get; set; }

    [Format(Format = 1)]
    public string PreSmokeNight { get; set; }

    [Format(Format = 1)]
    public string SmokeNight { get; set; }

    [Format(Format = 1)]
    public string PreDust { get; set; }

    [Format(Format = 1)]
    public string NoBadNet { get; set; }

    [Format(Format = 1)]
    public string Sensitivity { get; set; }

    [Format(Format = 1)]
    public string SlowComp { get; set; }

    /// <summary>
    /// Returns an empty string when the device settings are valid, otherwise a DeviceHasErrors
    /// message with the device Id and the comma-joined errors.
    /// </summary>
    public override string CheckSettings()
    {
        // Errors are added in check order, so a Signal error, when present, is the first item in
        // the joined text.
        var errors = new List<string>();

        // Signal must be one of the values listed by EEntryTypeSignalConverter.Signals.
        if (!EEntryTypeSignalConverter.Signals.Contains(Signal))
            errors.Add($"{ResManager.Algorithm} {ResManager.Value} {Signal}");

        // Each delay must be non-null, and a parsed value must be at most 255. Unparsable or
        // negative text passes this check.
        if (AlarmDelay == null || int.TryParse(AlarmDelay, out var n_AlarmDelay) && n_AlarmDelay > 255)
            errors.Add($"{ResManager.AlarmDelay} {ResManager.Value} {AlarmDelay}");

        // && binds tighter than ||, so this reads as null || (parsed && value > 255), and TryParse
        // is never called when the value is null.
        if (AlarmOffDelay == null || int.TryParse(AlarmOffDelay, out var n_AlarmOffDelay) && n_AlarmOffDelay > 255)
            errors.Add($"{ResManager.AlarmOffDelay} {ResManager.Value} {AlarmOffDelay}");

        // For example, "256" parses to 256 and is reported, while "255" passes.
        if (FailureDelay == null || int.TryParse(FailureDelay, out var n_FailureDelay) && n_FailureDelay > 255)
            errors.Add($"{ResManager.FailureDelay} {ResManager.Value} {FailureDelay}");

        // int.TryParse with its default style allows leading and trailing whitespace, so " 300"
        // parses to 300 and is reported.
        if (FailureOffDelay == null || int.TryParse(FailureOffDelay, out var n_FailureOffDelay) && n_FailureOffDelay > 255)
            errors.Add($"{ResManager.FailureOffDelay} {ResManager.Value} {FailureOffDelay}");

        // Text beyond the int range, such as "99999999999", fails TryParse and so passes this
        // check unreported.
        if (NoAnswerDelay == null || int.TryParse(NoAnswerDelay, out var n_NoAnswerDelay) && n_NoAnswerDelay > 255)
            errors.Add($"{ResManager.NoAnswerDelay} {ResManager.Value} {NoAnswerDelay}");

        // The message is built only when at least one check added an error.
        return errors.Any()
            ? string.Format(ResManager.DeviceHasErrors, Id, string.Join(", ", errors))
            : string.Empty;
    }
}
