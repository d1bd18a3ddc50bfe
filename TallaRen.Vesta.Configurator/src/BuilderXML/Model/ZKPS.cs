using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Unlike ONOFF, this zone validates Tactic, StateWhileReask, Blocked and ReaskTime.
/// </summary>
public sealed class ZKPS : XmlZone
{
    /// <summary>
    /// A – порог срабатывания не регулируемый прибором (используется при 4-х проводной схеме) реакция при максимальной чувствительности
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string Tactic { get; set; }

    /// <summary>
    /// Состояние зоны на время ожидания подтверждения (реаска), по умолчанию — «осталась в прежнем состоянии»; var1 – «Затухание», var2 – «Тревога (Пожар)».
    /// </summary>    
    [Format(Format = EFormat.Panel)]
    public string StateWhileReask { get; set; }

    /// <summary>
    /// 0 - пожарный, 1 - проникновения. Пожарные зоны могут обрабатываться со специальным алгоритмом – если «Тактика» = А, и при этом установлен пожарный тип входа (т.е. тип зоны «подобрался» под тип объекта – например, по учету постоянных тепловых помех для аналоговых шлейфов теплового обнаружения). Следует напомнить, что перевод зоны в «проникновение» отключает обработку всех таких признаков в контроллере. Область значений [0: A (пожарный), 1: B (проникновения)].
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string Blocked { get; set; }

    /// <summary>
    /// ReaskTime is held as text and checked in CheckSettings against the 0…255 upper bound.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string ReaskTime { get; set; }


    [Format(Format = EFormat.Panel)]
    public string NextZoneInRoom { get; set; }

    /// <summary>
    /// Флаг зоны, при появлении в которой тревоги в данной зоне формируется тревога пожара.
    /// Флаг зоны, по которому пожарный извещатель принимается в работу. В системе варианты OR, AND задают только для флагов FlgIfAlarm и FlgIfAtten.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public long FlgIfAlarm { get; set; }

    /// <summary>
    /// Флаг зоны, при появлении в котором возникает затухание пожара в данной зоне.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public long FlgIfAtten { get; set; }

    /// <summary>
    /// Зона, при появлении в которой тревоги в данной зоне формируется тревога(пожар).
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string ZoneIfAlarm { get; set; }

    /// <summary>
    /// Зона, при появлении в которой затухания в данной зоне формируется затухание пожара.
    /// </summary>
    [Format(Format = EFormat.Panel)]
    public string ZoneIfAtten { get; set; }

    /// <summary>
    /// Gathers all invalid values and returns an empty string when there are none. Otherwise it
    /// returns a single localized message with the zone Id and the list of errors.
    /// </summary>
    public string CheckSettings()
    {
        List<string> errors = new();

        // Only "A", "B" and "C" are accepted for Tactic, and the comparison is case-sensitive, so
        // "a" and null are reported.
        string[] tactics = new[] { "A", "B", "C" };
        if (!tactics.Contains(Tactic))
        {
            errors.Add($"{ResManager.Algorithm} {ResManager.Value} {Tactic}");
        }

        // The allowed StateWhileReask values come from EStateWhileReaskConverter, so adding a new
        // state there also makes it valid here.
        if (!EStateWhileReaskConverter.EStateWhileReasks.Contains(StateWhileReask))
        {
            errors.Add($"{ResManager.StateWhileReask} {ResManager.Value} {StateWhileReask}");
        }

        // Blocked has to be exactly "0" or "1", and null is rejected.
        if (Blocked != "0" && Blocked != "1")
        {
            errors.Add($"{ResManager.Blocked} {ResManager.Value} {Blocked}");
        }                       

        // A null ReaskTime is rejected, and so is a parsed value above 255. For example, "300" is
        // reported.
        if (ReaskTime == null || (int.TryParse(ReaskTime, out int result) && result > 255))
        {
            errors.Add($"{ResManager.ReaskTime} {ResManager.Value} {ReaskTime}");
        }

        // Uses the same result format as ONOFF.CheckSettings, so callers can handle both zone
        // types in the same way.
        return !errors.Any() ? string.Empty : string.Format(ResManager.ZoneHasErrors, Id, string.Join(", ", errors));
    }
}
