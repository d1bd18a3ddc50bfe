using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Output (exit) settings from the panel. The algorithm, timings and four failure flags are
/// validated. The remaining mode flags are not.
/// </summary>
internal sealed class DeviceExit : XmlDevice
{
    /// <summary>
    /// Время срабатывания
    /// </summary>
    [Format(EFormatType.Array)]
    public string? ActiveTime { get; set; }
    /// <summary>
    /// Стадия запуска
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StartStage { get; set; }
    /// <summary>
    /// Задержка ответа
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoAnswerDelay { get; set; }
    /// <summary>
    /// Задержка на включение ошибки
    /// </summary>
    [Format(EFormatType.Array)]
    public string? FailureDelay { get; set; }
    /// <summary>
    /// Задержка на выключения ошибки
    /// </summary>
    [Format(EFormatType.Array)]
    public string? FailureOffDelay { get; set; }
    /// <summary>
    /// Не считать ошибкой выключенное состояние
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoFailureIfOff { get; set; }
    /// <summary>
    /// Не считать ошибкой включенное состояние
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoFailureIfOn { get; set; }
    /// <summary>
    /// Не считать ошибкой, при тревоге в зоне
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoFailureIfZoneAlarm { get; set; }
    /// <summary>
    /// Не считать ошибкой, при ошибке в зоне
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NoBadToZone { get; set; }
    /// <summary>
    /// Выключить при ошибке
    /// </summary>
    [Format(EFormatType.Array)]
    public string? AutoOffIfBad { get; set; }
    /// <summary>
    /// Пассивное
    /// </summary>
    [Format(EFormatType.Array)]
    public string? Passive { get; set; }
    /// <summary>
    /// Активное
    /// </summary>
    [Format(EFormatType.Array)]
    public string? Active { get; set; }
    /// <summary>
    /// При включении ППКОП
    /// </summary>
    [Format(EFormatType.Array)]
    public string? OnPowerOn { get; set; }
    /// <summary>
    /// При выключении ППКОП
    /// </summary>
    [Format(EFormatType.Array)]
    public string? OnPowerOff { get; set; }
    /// <summary>
    /// Контроль сети 
    /// </summary>
    [Format(EFormatType.Array)]
    public string? NetCheckMode { get; set; }
    /// <summary>
    /// Токовый контроль выключен
    /// </summary>
    [Format(EFormatType.Array)]
    public string? OnMode { get; set; }

    /// <summary>
    /// Same result convention as the entry check: an empty string when valid, otherwise one
    /// combined message under the device Id.
    /// </summary>
    public override string CheckSettings()
    {
        var errors = new List<string>();
        // The algorithm is checked against the exit-signal list, not the entry one.
        if (!EExitTypeSignalConverter.Signals.Contains(Signal))
            errors.Add($"{ResManager.Algorithm} {ResManager.Value} {Signal}");
        if (ActiveTime == null || (int.TryParse(ActiveTime, out var x) && x > 255))
            errors.Add($"{ResManager.ActiveTime} {ResManager.Value} {ActiveTime}");
        // StartStage is capped at 15, while the other timings here allow up to 255.
        if (StartStage is null || (int.TryParse(StartStage, out var x1) && x1 > 15))
            errors.Add($"{ResManager.StartStage} {ResManager.Value} {StartStage}");
        if (NoAnswerDelay is null || (int.TryParse(NoAnswerDelay, out var x2) && x2 > 255))
            errors.Add($"{ResManager.NoAnswerDelay} {ResManager.Value} {NoAnswerDelay}");
        if (FailureDelay is null || (int.TryParse(FailureDelay, out var x3) && x3 > 255))
            errors.Add($"{ResManager.FailureDelay} {ResManager.Value} {FailureDelay}");
        if (FailureOffDelay is null || (int.TryParse(FailureOffDelay, out var x4) && x4 > 255))
            errors.Add($"{ResManager.FailureOffDelay} {ResManager.Value} {FailureOffDelay}");
        // These flags accept only the exact strings "0" or "1". Null also fails.
        if (NoFailureIfOff is not ("0" or "1"))
            errors.Add($"{ResManager.NoFailureIfOff} {ResManager.Value} {NoFailureIfOff}");
        if (NoFailureIfOn is not ("0" or "1"))
            errors.Add($"{ResManager.NoFailureIfOn} {ResManager.Value} {NoFailureIfOn}");
        if (NoFailureIfZoneAlarm is not ("0" or "1"))
            errors.Add($"{ResManager.NoFailureIfZoneAlarm} {ResManager.Value} {NoFailureIfZoneAlarm}");
        if (NoBadToZone is not ("0" or "1"))
            errors.Add($"{ResManager.NoBadToZone} {ResManager.Value} {NoBadToZone}");
        return errors.Any() ? string.Format(ResManager.DeviceHasErrors, Id, string.Join(", ", errors)) : string.Empty;
    }
}
