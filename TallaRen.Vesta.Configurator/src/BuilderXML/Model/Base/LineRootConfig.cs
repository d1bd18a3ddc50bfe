/*
 * Extends the root configuration with a device type, CheckLoopRs, and the Panels and Buttons
 * lists. Items in those lists that implement IXmlFormatElement are checked recursively by the
 * inherited format check.
 */
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

public abstract class LineRootConfig : RootConfig
{
    [FormatAttribute(Format = 1)]
    public EDeviceType DeviceType { get; set; }

    [FormatAttribute(Format = 1)]
    public string CheckLoopRs { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public List<XmlPanel> Panels { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public List<XmlButton> Buttons { get; set; } = default!;
}
