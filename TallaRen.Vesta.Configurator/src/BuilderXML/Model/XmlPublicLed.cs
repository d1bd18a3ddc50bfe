/*
 * Describes a public LED by its enum type, plus use, sound and device strings.
 */
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class XmlPublicLed
{
    public ELedType Type { get; set; }

    public string Use { get; set; }

    public string Sound { get; set; }

    public string Device { get; set; }
}
