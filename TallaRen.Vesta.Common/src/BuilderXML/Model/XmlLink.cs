/*
 * Pairs an external zone with a local zone, both as strings.
 */
namespace TallaRen.Vesta.Common.BuilderXML.Model;

public class XmlLink
{
    public string ExtZone { get; set; }

    public string LocalZone { get; set; }
}
