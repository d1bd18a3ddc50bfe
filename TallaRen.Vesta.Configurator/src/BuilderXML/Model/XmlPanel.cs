/*
 * Describes one attached panel for the XML output by its id, serial and a type code string that
 * the constructor picks by device mode.
 */
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class XmlPanel
{
    public const string Panel = "1";
    public const string Keyboard = "2";
    public const string Modbus = "3";

    internal XmlPanel()
    {
    }

    internal XmlPanel(int? id, string serial, EDeviceMode mode, string textForLoading)
    {
        // A null id becomes an empty string, because Nullable.ToString returns empty when there is
        // no value.
        Id = id.ToString();
        Serial = serial;
        // For example, EDeviceMode.Handler gives "2"; any unlisted mode throws
        // ArgumentOutOfRangeException.
        Type = mode switch
        {
            EDeviceMode.PanelOriginal => Panel,
            EDeviceMode.Handler => Keyboard,
            EDeviceMode.Mobus => Modbus,
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
        };
        TextForLoading = textForLoading;
    }
    
    public string Id { get; set; }

    public string Serial { get; set; }

    public string Type { get; set; }

    public string ShowMsg { get; set; }

    public string TextForLoading { get; set; }
}
