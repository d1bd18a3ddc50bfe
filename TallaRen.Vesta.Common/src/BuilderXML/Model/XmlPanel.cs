/*
 * Describes one device in a configuration's panel list. The main constructor turns the device mode
 * into the type code "1", "2" or "3".
 */
using System;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class XmlPanel
{
    public const string Panel = "1";
    public const string Keyboard = "2";
    public const string Modbus = "3";

    public XmlPanel(int? id, string serial, EDeviceMode mode, string textForLoading)
    {
        // A null id becomes an empty string, because Nullable<int>.ToString returns "" when no
        // value is set.
        Id = id.ToString();
        Serial = serial;

        // IC mode maps to the Modbus code "3". Any mode that is not listed throws
        // ArgumentOutOfRangeException.
        Type = mode switch
        {
            EDeviceMode.Panel => Panel,
            EDeviceMode.Keyboard => Keyboard,
            EDeviceMode.IC => Modbus,
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
        };

        TextForLoading = textForLoading;
    }

    /// <summary>
    /// Leaves every property null.
    /// </summary>
    public XmlPanel()
    {
    }

    public string Id { get; set; }

    public string Serial { get; set; }

    public string Type { get; set; }

    public string ShowMsg { get; set; }

    public string TextForLoading { get; set; }

}
