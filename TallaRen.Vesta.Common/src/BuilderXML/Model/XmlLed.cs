/*
 * Describes one LED: its id, sound, mode and the elements it shows.
 */
namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class XmlLed
{
    public int Id { get; set; }

    public string Sound { get; set; }

    public string Mode { get; set; }

    public string[] Elements { get; set; }
}
