/*
 * Pairs a flag number with a local zone number.
 */
namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class XmlCommonRoom
{
    public int FlagNum { get; set; }

    public int LocalZone { get; set; }

}
