/*
 * Groups a section's id and zone with lists of fire zones and of leakage, door and done-ok
 * devices, plus a leakage sound.
 */
namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class XmlSection
{
    public string Id { get; set; }

    public string Zone { get; set; }

    public List<string> FireZone { get; set; }

    public List<string> LeakageDevice { get; set; }

    public List<string> DoorDevice { get; set; }

    public List<string> DoneOkDevice { get; set; }

    public string LeakageSound { get; set; }
}
