/*
 * Holds a keyboard's configuration. The constructor starts every list, including the inherited
 * Panels and Buttons, as empty, so code that adds items needs no null checks.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class KeyboardConfig : LineRootConfig
{
    public KeyboardConfig()
    {
        Leds = [];
        Keys = [];
        PublicLeds = [];
        Panels = [];
        Sections = [];
        Buttons = [];

        // Starts as a zeroed buffer of 64 bytes. It is tagged with a different Format value than
        // the other settings.
        AuxDate = new byte[64];
    }

    [Format(Format = 1)]
    public string LedBadIsLocal { get; set; }

    [Format(Format = 1)]
    public string LedFireIsLocal { get; set; }

    [Format(Format = 1)]
    public List<XmlLed> Leds { get; set; }

    [Format(Format = 1)]
    public List<XmlKey> Keys { get; set; }

    [Format(Format = 1)]
    public List<XmlPublicLed> PublicLeds { get; set; }

    [Format(Format = 1)]
    public List<XmlSection> Sections { get; set; }

    [Format(Format = 2)]
    public byte[] AuxDate { get; set; }
    /// <summary>
    /// Returns the fixed index 62 to the base type.
    /// </summary>
    protected override int GetIndexPassword() => 62;
}
