/*
 * Abstract base for device entries in the configuration, holding identity, zone, signal, loading
 * text and the count of non-addressable devices. Its string properties take part in the inherited
 * format check. DeviceType and CountNoAddressDevice are an enum and an int, so that check never
 * inspects them.
 */
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

public abstract class XmlDevice : XmlFormatElement
{
    [FormatAttribute(Format = 1)]
    public string Id { get; set; } = default!;
    
    [FormatAttribute(Format = 1)]
    public string Serial { get; set; } = default!;
    
    [FormatAttribute(Format = 1)]
    public string Type { get; set; } = default!;
    
    [FormatAttribute(Format = 1)]
    public string Zone { get; set; } = default!;
    
    [FormatAttribute(Format = 1)]
    public string Signal { get; set; } = default!;


    /// <summary>
    /// Текст для подгрузки в поле
    /// </summary>
    [FormatAttribute(Format = 1)]
    public string TextForLoading { get; set; } = default!;

    /// <summary>
    /// Тип конфигурации
    /// </summary>
    [FormatAttribute(Format = 1)]
    public EDeviceType DeviceType { get; set; } = default!;
    
    /// <summary>
    /// Количество БЕЗ адресных устройств
    /// </summary>
    [FormatAttribute(Format = 1)]
    public int CountNoAddressDevice { get; set; }

    /// <summary>
    /// The base version returns an empty string, and derived devices may override it to return
    /// other text.
    /// </summary>
    public virtual string CheckSettings()
    {
        return String.Empty;
    }
}
