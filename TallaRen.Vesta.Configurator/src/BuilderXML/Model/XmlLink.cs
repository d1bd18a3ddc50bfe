namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Измененное привязка, соответствие CZone для всех панелей
///   (p 14. Связь с внешним устройством, к которому привязана зона
///    _fpnl_LocalRzone[_fpnl_MapExtZone[fZone]] = _fpnl_ExtZone[fZone];
///    _fpnl_LocalExtZone[_fpnl_MapIntZone[fZone]] = _fpnl_IntZone[fZone];
/// </summary>
public class XmlLink
{
    /// <summary>
    /// Внешняя зона
    /// </summary>
    public string ExtZone { get; set; }

    /// <summary>
    /// Локальная зона, полученный из ExtZone по _fpnl_MapExtZone
    /// </summary>
    public string LocalZone { get; set; }
}
