/*
 * Zone entry with an id and a name, both strings checked by the inherited format check.
 */
using TallaRen.Vesta.Common.Attribute;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

public class XmlZone : XmlFormatElement
{
    [FormatAttribute(Format = 1)]
    public string Id { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public string Name { get; set; } = default!;
}
