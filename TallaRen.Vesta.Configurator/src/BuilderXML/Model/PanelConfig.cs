/*
 * Holds the panel-level settings that the XML builder fills: password, version and check flags as
 * strings, plus device, zone and link lists and an auxiliary byte buffer. Most members are tagged
 * for the Panel format, and Links and AuxDate also carry the Modbus flag.
 */
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;
using TallaRen.Vesta.Common;
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class PanelConfig : LineRootConfig
{
    public static readonly DateTime StartDate = new(2020, 1, 1);
  
    /// <summary>
    /// The internal constructor starts every list empty and allocates the auxiliary buffer, so
    /// callers can append items without first creating the lists.
    /// </summary>
    internal PanelConfig()
    {
        Devices = new List<XmlDevice>();
        Zones = new List<XmlZone>();
        Panels = new List<XmlPanel>();
        Buttons = new List<XmlButton>();
        Links = new List<XmlLink>();
        AuxDate = new byte[1024];
    }

    [Format(Format = EFormat.Panel)]
    public string Password2 { get; set; }

    [Format(Format = EFormat.Panel)]
    public string Password3 { get; set; }

    [Format(Format = EFormat.Panel)]
    public string DataVersion { get; set; }

    [Format(Format = EFormat.Panel)]
    public string CheckPower { get; set; }

    [Format(Format = EFormat.Panel)]
    public string CheckLoopDev { get; set; }

    [Format(Format = EFormat.Panel)]
    public string CheckLeakage { get; set; }

    [Format(Format = EFormat.Panel)]
    public List<XmlDevice> Devices { get; set; }

    [Format(Format = EFormat.Panel)]
    public List<XmlZone> Zones { get; set; }    

    [Display(Name = "BuildLink", ResourceType = typeof(ResManager))]
    [Format(Format = EFormat.Modbus)]
    public List<XmlLink> Links { get; set; }

    /// <summary>
    /// KeepBadMsg and KeepAttentionMsg have no Format attribute, unlike the settings around them.
    /// </summary>
    public string KeepBadMsg { get; set; }

    public string KeepAttentionMsg { get; set; }

    [Format(Format = EFormat.Panel)]
    public string NoSound { get; set; }

    /// <summary>
    /// The Panel and Modbus flags are combined here, so this buffer is marked for both formats.
    /// </summary>
    [Format(Format = EFormat.Panel | EFormat.Modbus)]
    public byte[] AuxDate { get; set; }

    /// <summary>
    /// Gives the base class index 1022, which lies inside the 1024 bytes that the constructor
    /// allocates for AuxDate.
    /// </summary>
    protected override int GetIndexPassword() => 1022;
}
