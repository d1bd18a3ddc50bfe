/*
 * Keyboard line configuration holding LED, key, public LED and section lists, two LED locality
 * flags and a 64-byte auxiliary data block. It supplies the password index its base class asks
 * for.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Model;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Common;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class KeyboardConfig : LineRootConfig
{
    /// <summary>
    /// Every list, including the inherited Panels and Buttons, starts empty, and AuxDate is zeroed,
    /// so a freshly built config has no null collections.
    /// </summary>
    internal KeyboardConfig()
    {
        Leds = new List<XmlLed>();
        Keys = new List<XmlKey>();
        PublicLeds = new List<XmlPublicLed>();
        Panels = new List<XmlPanel>();
        Sections = new List<XmlSection>();
        Buttons = new List<XmlButton>();
        AuxDate = new byte[64];
    }

    /// <summary>
    /// Индикатор Неисправность: Только локально-хранимое состояние/Передача состояния по сети
    /// </summary>
    [Format(EFormatType.Array)]
    public string? LedBadIsLocal { get; set; }

    /// <summary>
    /// Индикатор Пожар: Только локально-хранимое состояние/Передача состояния по сети        
    /// </summary>
    [Format(EFormatType.Array)]
    public string? LedFireIsLocal { get; set; }

    [Format(EFormatType.Array)]
    public List<XmlLed> Leds { get; set; }

    [Format(EFormatType.Array)]
    public List<XmlKey> Keys { get; set; }

    [Format(EFormatType.Array)]
    public List<XmlPublicLed> PublicLeds { get; set; }

    [Format(EFormatType.Array)]
    public List<XmlSection> Sections { get; set; }

    /// <summary>
    /// The raw auxiliary bytes are written in hex form rather than as an array.
    /// </summary>
    [Format(EFormatType.Hex)]
    public byte[] AuxDate { get; set; }

    /// <summary>
    /// Returns fixed position 62 as the password index used by the base class.
    /// </summary>
    protected override int GetIndexPassword() => 62;
}
