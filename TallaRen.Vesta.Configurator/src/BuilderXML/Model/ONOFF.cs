using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class ONOFF : XmlZone
{
    /// <summary>
    /// А — нормально замкнутый вход, В — нормально разомкнутый. При В инверсия сигнала не производится, и а коде
    /// использются во входе значения физт. Область значений [0: A (нормально замкнутый), 1: B (нормально разомкнутый)].
    /// </summary>
    [Format(Format = EFormat.Panel)]    
    public string Blocked { get; set; }
    
    /// <summary>
    /// Флаг зоны, при активизации которой данный выход переводится в активное состояние (если задержка = 0).
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public long StartFromFlg { get; set; }

    /// <summary>
    /// Зона, при активизации которой данный выход переводится в активное состояние (если задержка = 0).
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string StartFromZone { get; set; }

    /// <summary>
    /// Флаг зоны, при активизации которой данный выход переводится в неактивное состояние (если задержка = 0).
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public long StopFromFlg { get; set; }

    /// <summary>
    /// Зона, при активизации которой данный выход переводится в неактивное состояние (если задержка = 0).
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string StopFromZone { get; set; }

    /// <summary>
    /// Номер флага зоны, при активном состоянии которого происходит включение данного выхода (после задержки)  — используется РО. Если 0, то происходит запуск (стоп) ПТ.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public long FlgIfStart { get; set; }

    /// <summary>
    /// Задержка запуска выхода от события. Диапазон [0…255]*получасовок.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string StartDelay { get; set; }

    /// <summary>
    /// Задержка отключения выхода. Диапазон [0…255]*получасовок.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string StopDelay { get; set; }

    /// <summary>
    /// При запуске - состояние выхода. 0 если «выкл», 1 если «вкл».
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string InitOn { get; set; }

    /// <summary>
    /// Нужно ли выключать РО, если он не включился в заданное время. 0 - нет, 1 - да. Пример применения - исключить аварийные струйные отключения при попытке включения РО с последующим струйным включением).
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string StopIfNoStart { get; set; }    

    /// <summary>
    /// Если 1, зона не сбрасывается по локальным командам Сброс извещения и Нажать при пожаре.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string IgnoreReset { get; set; }

    /// <summary>
    /// Collects every invalid setting instead of stopping at the first one. Returns an empty string
    /// when all values pass, otherwise one localized message naming the zone Id and listing each
    /// bad value.
    /// </summary>
    public string CheckSettings()
        {
            List<string> errors = new();

            // A null Blocked is rejected as well, because it equals neither "0" nor "1".
            if (Blocked != "0" && Blocked != "1")
            {
                errors.Add($"{ResManager.BlockedGroup} {ResManager.Value} {Blocked}");
            }

            // A null, non-numeric or negative delay is rejected, and so is any value above 255,
            // the upper end of the documented [0…255] range. For example, "256" is reported and
            // "255" is accepted.
            if (StartDelay == null || !int.TryParse(StartDelay, out int result) || result < 0 || result > 255)
            {
                errors.Add($"{ResManager.StartDelayGroup} {ResManager.Value} {StartDelay}");
            }

            // Uses the same rule as StartDelay, with a separate out variable so both checks can
            // sit in one method scope.
            if (StopDelay == null || !int.TryParse(StopDelay, out int result1) || result1 < 0 || result1 > 255)
            {
                errors.Add($"{ResManager.StopDelayGroup} {ResManager.Value} {StopDelay}");
            }

            // InitOn, StopIfNoStart and IgnoreReset are flags that must be exactly "0" or "1".
            // Null, "" and " 1" are all reported.
            if (InitOn != "0" && InitOn != "1")
            {
                errors.Add($"{ResManager.InitOn} {ResManager.Value} {InitOn}");
            }

            if (StopIfNoStart != "0" && StopIfNoStart != "1")
            {
                errors.Add($"{ResManager.StopIfNoStart} {ResManager.Value} {StopIfNoStart}");
            }

            if (IgnoreReset != "0" && IgnoreReset != "1")
            {
                errors.Add($"{ResManager.IgnoreReset} {ResManager.Value} {IgnoreReset}");
            }

            // Callers can treat string.Empty as meaning the zone has no errors.
            return !errors.Any() ? string.Empty : string.Format(ResManager.ZoneHasErrors, Id, string.Join(", ", errors));
        }
}
