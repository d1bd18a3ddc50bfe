/*
 * Adds to the root settings a device type, an RS loop check value, and the lists of panels and
 * buttons shared by line-based configurations.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.BuilderXML.Model.Base;

public abstract class LineRootConfig : RootConfig
{
    [Format(Format = 1)]
    public EDeviceType DeviceType { get; set; }

    [Format(Format = 1)]
    public string CheckLoopRs { get; set; }

    [Format(Format = 1)]
    public List<XmlPanel> Panels { get; set; }

    [Format(Format = 1)]
    public List<XmlButton> Buttons { get; set; }
}
