/*
 * Describes one section: its id, its zone, the lists of fire zones, leakage, door and done-ok
 * devices, and a leakage sound.
 */
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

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
