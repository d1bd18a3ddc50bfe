namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Теги в которых указываются устройства и зоны
/// </summary>
public sealed class Tag
{
    /// <summary>
    /// Тег зоны или устроиства
    /// </summary>
    public string Type { get; set; }

    /// <summary>
    /// Пример InnerPanel, OriginalPanel или ExtendedPanels
    /// </summary>
    public string Panel { get; set; }

    /// <summary>
    /// The address is kept as a string, just like the other tag fields.
    /// </summary>
    public string Address { get; set; }
}
