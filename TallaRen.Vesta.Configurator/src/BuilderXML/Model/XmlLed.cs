/*
 * Describes one LED by its numeric id, sound, mode and element list.
 */
namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class XmlLed
{
    public int Id { get; set; }

    public string Sound { get; set; }

    public string Mode { get; set; }

    public string[] Elements { get; set; }
}
