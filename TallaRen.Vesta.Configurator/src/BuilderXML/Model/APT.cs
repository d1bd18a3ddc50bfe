using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Auto-arming settings of one zone as read from the panel. CheckSettings reports values that fall
/// outside the allowed ranges.
/// </summary>
public sealed class APT : XmlZone
{
    /// <summary>
    /// Блокировка
    /// </summary>
    [Format(EFormatType.Array)]
    public string? Blocked { get; set; }
    /// <summary>
    /// Номер зоны, взведение которого начинает автовзятие
    /// </summary>
    [Format(EFormatType.Array)]
    public long StartFromFlg { get; set; }
    /// <summary>
    /// Номер зоны сброса автовзятия по КЗ
    /// </summary>
    [Format(EFormatType.Array)]
    public long FlgIfStart { get; set; }
    /// <summary>
    /// Номер зоны блокировки автовзятия
    /// </summary>
    [Format(EFormatType.Array)]
    public long BlockStartFlg { get; set; }
    /// <summary>
    /// Монитор. задержка
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StartDelay { get; set; }

    /// <summary>
    /// Задержка группы 2 
    /// </summary>
    [Format(EFormatType.NumericText)]
    [DefaultValue("0")]
    [Display(Name = nameof(ResManager.StartDelay2Group), ResourceType = typeof(ResManager))]
    public string? StartDelay2 { get; set; }

    /// <summary>
    /// Задержка группы 3 
    /// </summary>
    [Format(EFormatType.NumericText)]
    [DefaultValue("0")]
    [Display(Name = nameof(ResManager.StartDelay3Group), ResourceType = typeof(ResManager))]
    public string? StartDelay3 { get; set; }

    /// <summary>
    /// Время отдельного шага
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StartStepTime { get; set; }
    /// <summary>
    /// Количество шагов
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StartStepCount { get; set; }
    /// <summary>
    /// Время после успешного взятия
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StartSuccessTime { get; set; }
    [Format(EFormatType.Array)]
    public string? AutoOnInit { get; set; }
    [Format(EFormatType.Array)]
    public string? IsSoundZone { get; set; }

    [Format(EFormatType.Array)]
    public string? IsSmokeZone { get; set; }
   
    /// <summary>
    /// Отмена взятия в нажатом состоянии
    /// </summary>
    [Format(EFormatType.Array)]
    public string? SkipStartMsg { get; set; }
    /// <summary>
    /// Стоп при запуске взятия на ошибке
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StopIfStartReserve { get; set; }
    /// <summary>
    /// Запускать взятие по ошибке при успешном останове
    /// </summary>
    [Format(EFormatType.Array)]
    public string? StartReserveIfSuccessOff { get; set; }
    /// <summary>
    /// Реагировать на открытие двери после автовзятия
    /// </summary>
    [Format(EFormatType.Array)]
    public string? RestoreAutoOnDoor { get; set; }
    /// <summary>
    /// Переводить взятие на ошибке при неудаче взятия по ошибке
    /// </summary>
    [Format(EFormatType.Array)]
    public string? FailureIfReserveFailure { get; set; }
    /// <summary>
    /// Переводить взятие на ошибке при неудаче автовзятия
    /// </summary>
    [Format(EFormatType.Array)]
    public string? FailureIfAuxFailure { get; set; }
    /// <summary>
    /// Номер зоны, которая взводится для запуска автовзятия сразу после снятия. -1 - для этой зоны нет зоны запуска автовзятия. 0 - запуск автовзятия при любом снятии
    /// </summary>
    public string? ZoneIfStart { get; set; }
    /// <summary>
    /// Зона взятия по ошибке
    /// </summary>
    [Format(EFormatType.Array)]
    public string? ReserveZone { get; set; }
    /// <summary>
    /// Возобновлять автовзятие при открытии двери во время взятия с задержкой
    /// </summary>
    [Format(EFormatType.Array)]
    public string? ResumeStartOnDoor { get; set; }
    /// <summary>
    /// Перезапуск задержки на взятие при возобновлении автовзятия
    /// </summary>
    [Format(EFormatType.Array)]
    public string? ResumeStartRestart { get; set; }

    /// <summary>
    /// Проверка всех настроек зоны
    /// </summary>
    public string CheckSettings()
    {
        var errors = new List<string>();
        // Only the exact strings "0" and "1" pass. Null, empty text or "true" are reported.
        if (Blocked is not ("0" or "1"))
            errors.Add($"{ResManager.BlockedGroup} {ResManager.Value} {Blocked}");
        // StartDelay is required: null is an error. A value is reported only if it parses as an
        // integer above 255. Text that does not parse is not reported here.
        if (StartDelay is null || (int.TryParse(StartDelay, out int y) && y > 255))
            errors.Add($"{ResManager.StartDelayGroup} {ResManager.Value} {StartDelay}");
        // StartDelay2 and StartDelay3 are optional, so null passes. A parsed value above 255 is
        // still reported.
        if (StartDelay2 is not null && (int.TryParse(StartDelay2, out var z) && z > 255))
            errors.Add($"{ResManager.StartDelay2Group} {ResManager.Value} {StartDelay2}");
        if (StartDelay3 is not null && (int.TryParse(StartDelay3, out var m) && m > 255))
            errors.Add($"{ResManager.StartDelay3Group} {ResManager.Value} {StartDelay3}");
        // Step time, step count and success time are required and limited to 15, not 255.
        if (StartStepTime is null || (int.TryParse(StartStepTime, out var v) && v > 15))
            errors.Add($"{ResManager.StartStepTime} {ResManager.Value} {StartStepTime}");
        if (StartStepCount is null || (int.TryParse(StartStepCount, out var x) && x > 15))
            errors.Add($"{ResManager.StartStepCount} {ResManager.Value} {StartStepCount}");
        if (StartSuccessTime is null || (int.TryParse(StartSuccessTime, out var s) && s > 15))
            errors.Add($"{ResManager.StartSuccessTime} {ResManager.Value} {StartSuccessTime}");
        // The remaining flags must each be exactly "0" or "1". Each bad flag adds its own entry,
        // so one zone can list several errors.
        if (AutoOnInit is not ("0" or "1"))
            errors.Add($"{ResManager.AutoOnInit} {ResManager.Value} {AutoOnInit}");
        if (SkipStartMsg is not ("0" or "1"))
            errors.Add($"{ResManager.SkipStartMsg} {ResManager.Value} {SkipStartMsg}");
        if (StopIfStartReserve is not ("0" or "1"))
            errors.Add($"{ResManager.StopIfStartReserve} {ResManager.Value} {StopIfStartReserve}");
        if (StartReserveIfSuccessOff is not ("0" or "1"))
            errors.Add($"{ResManager.StartReserveIfSuccessOff} {ResManager.Value} {StartReserveIfSuccessOff}");
        if (RestoreAutoOnDoor is not ("0" or "1"))
            errors.Add($"{ResManager.RestoreAutoOnDoor} {ResManager.Value} {RestoreAutoOnDoor}");
        if (FailureIfReserveFailure is not ("0" or "1"))
            errors.Add($"{ResManager.StopIfStartReserve} {ResManager.Value} {FailureIfReserveFailure}");
        if (FailureIfAuxFailure is not ("0" or "1"))
            errors.Add($"{ResManager.FailureIfAuxFailure} {ResManager.Value} {FailureIfAuxFailure}");
        // An empty string means no errors. Otherwise all messages are joined with ", " under the
        // zone Id.
        return errors.Any() ? string.Format(ResManager.ZoneHasErrors, Id, string.Join(", ", errors)) : string.Empty;
    }
}
