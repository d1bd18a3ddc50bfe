/*
 * Common root of a configuration document, holding format, serial, type, panel id and the two
 * CheckConnectRs values as strings tagged format 1. They start as null, and the inherited format
 * check treats null as unset.
 */
using TallaRen.Vesta.Common.Attribute;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

/// <summary>
///     Базовый корневой элемент конфигурации
/// </summary>
public abstract class RootConfig : XmlFormatElement
{
    [FormatAttribute(Format = 1)]
    public string Format { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public string Serial { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public string Type { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public string PanelId { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public string CheckConnectRs1 { get; set; } = default!;

    [FormatAttribute(Format = 1)]
    public string CheckConnectRs2 { get; set; } = default!;
}
