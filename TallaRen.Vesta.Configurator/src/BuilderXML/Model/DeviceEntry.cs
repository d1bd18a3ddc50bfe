using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Input (entry) settings from the panel. Only the algorithm and the five delays are range-checked.
/// The other flags are not validated here.
/// </summary>
internal sealed class DeviceEntry : XmlDevice
{
    /// <summary>
    /// Задержка тревоги
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AlarmDelay { get; set; }
    /// <summary>
    /// Задержка сброса тревоги
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AlarmOffDelay { get; set; }
    /// <summary>
    /// Задержка неисправности
    /// </summary>
    [Format(EFormatType.Array)]
    public string? FailureDelay { get; set; }
    /// <summary>
    /// Задержка сброса неисправности
    /// </summary>
    [Format(EFormatType.Array)]
    public string? FailureOffDelay { get; set; }
    /// <summary>
    /// Задержка ответа
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoAnswerDelay { get; set; }
    /// <summary>
    /// Требователь сброса
    /// </summary>
    [Format(EFormatType.Array)]
    public string? EnableAlarmAfterBad { get; set; }
    /// <summary>
    /// Авто возврат
    /// </summary>
    [Format(EFormatType.Array)]
    public string? EnableAutoRearm { get; set; }
    /// <summary>
    /// Разрыв
    /// </summary>
    [Format(EFormatType.Array)]
    public string? BreakIsOk { get; set; }
    /// <summary>
    /// kRUp
    /// </summary>
    [Format(EFormatType.Array)]
    public string? BreakIsAlarm { get; set; }
    /// <summary>
    /// Замыкание
    /// </summary>
    [Format(EFormatType.Array)]
    public string? ShortIsOk { get; set; }
    /// <summary>
    /// kRDw
    /// </summary>
    [Format(EFormatType.Array)]
    public string? ShortIsAlarm { get; set; }
    /// <summary>
    /// ИнвТревога
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AlarmIsBad { get; set; }
    /// <summary>
    /// ИнвурТ
    /// </summary>
    [Format(EFormatType.Array)]
    public string? InvertAlarm { get; set; }
    /// <summary>
    /// Дым2
    /// </summary>
    [Format(EFormatType.Array)]
    public string? Fire2IfAlarm { get; set; }
    /// <summary>
    /// ЗаляскТревога
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AttenIsAlarm { get; set; }
    /// <summary>
    /// ЗалИнвТревога
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AttenIsBad { get; set; }
    /// <summary>
    /// ЗалИнвурТ
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AttenIsOk { get; set; }
    /// <summary>
    /// Ксбр
    /// </summary>
    [Format(EFormatType.Array)]
    public string? EnableResetShl { get; set; }
    /// <summary>
    /// ИнвТП
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoBadIfZoneAlarm { get; set; }
    /// <summary>
    /// InvRz
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoBadToZone { get; set; }
    /// <summary>
    /// ЛЭО
    /// </summary>
    [Format(EFormatType.Array)]
    public string? LeoType { get; set; }



    /// <summary>
    /// Термическое заключение
    /// </summary>
    [Format(EFormatType.Array)]
    public string? TermFire { get; set; }

    /// <summary>
    /// Скорость повышения
    /// </summary>
    [Format(EFormatType.Array)]
    public string? RiseFire { get; set; }
    /// <summary>
    /// Режим работы
    /// </summary>
    [Format(EFormatType.Array)]
    public string? Mode { get; set; }
    /// <summary>
    /// Дневной порог предварительной тревоги дыма
    /// </summary>
    [Format(EFormatType.Array)]
    public string? PreSmokeDay { get; set; }
    /// <summary>
    /// Дневной порог тревоги дыма
    /// </summary>
    [Format(EFormatType.Array)]
    public string? SmokeDay { get; set; }
    /// <summary>
    /// Ночной порог предварительной тревоги дыма
    /// </summary>
    [Format(EFormatType.Array)]
    public string? PreSmokeNight { get; set; }
    /// <summary>
    /// Ночной порог тревоги дыма
    /// </summary>
    [Format(EFormatType.Array)]
    public string? SmokeNight { get; set; }
    /// <summary>
    /// Порог предварительной тревоги пыли
    /// </summary>
    [Format(EFormatType.Array)]
    public string? PreDust { get; set; }
    /// <summary>
    /// Любой вход в неисправности
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoBadNet { get; set; }
    /// <summary>
    /// Чувствительность
    /// </summary>
    [Format(EFormatType.Array)]
    public string? Sensitivity { get; set; }
    /// <summary>
    /// Периодичность проведения самоконтроля в дежурном режиме
    /// </summary>
    [Format(EFormatType.Array)]
    public string? SlowComp { get; set; }

    /// <summary>
    /// Returns an empty string when valid, or one message for this device listing every failing
    /// field.
    /// </summary>
    public override string CheckSettings()
    {
        var errors = new List<string>();
        // Signal must be one of the values known to the entry-signal converter. An unknown
        // algorithm is reported, not rejected.
        if (!EEntryTypeSignalConverter.Signals.Contains(Signal))
            errors.Add($"{ResManager.Algorithm} {ResManager.Value} {Signal}");
        // Every delay is required: null is an error. A numeric value above 255 is reported.
        // Non-numeric text is not caught by this check.
        if (AlarmDelay == null || (int.TryParse(AlarmDelay, out var x) && x > 255))
            errors.Add($"{ResManager.AlarmDelay} {ResManager.Value} {AlarmDelay}");
        if (AlarmOffDelay is null || (int.TryParse(AlarmOffDelay, out var x1) && x1 > 255))
            errors.Add($"{ResManager.AlarmOffDelay} {ResManager.Value} {AlarmOffDelay}");
        if (FailureDelay is null || (int.TryParse(FailureDelay, out var x2) && x2 > 255))
            errors.Add($"{ResManager.FailureDelay} {ResManager.Value} {FailureDelay}");
        if (FailureOffDelay is null || (int.TryParse(FailureOffDelay, out var x3) && x3 > 255))
            errors.Add($"{ResManager.FailureOffDelay} {ResManager.Value} {FailureOffDelay}");
        if (NoAnswerDelay is null || (int.TryParse(NoAnswerDelay, out var x4) && x4 > 255))
            errors.Add($"{ResManager.NoAnswerDelay} {ResManager.Value} {NoAnswerDelay}");
        return errors.Any() ? string.Format(ResManager.DeviceHasErrors, Id, string.Join(", ", errors)) : string.Empty;
    }
}
