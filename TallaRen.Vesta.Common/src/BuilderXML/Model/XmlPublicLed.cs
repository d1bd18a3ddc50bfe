/*
 * Describes one shared LED: its LED type, use, sound and device.
 */
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class XmlPublicLed
{
    public ELedType Type { get; set; }

    public string Use { get; set; }

    public string Sound { get; set; }

    public string Device { get; set; }
}
