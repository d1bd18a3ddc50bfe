/*
 * Holds a panel's whole configuration: header strings, lists of devices, zones, links and shared
 * rooms, and fixed-size byte and int buffers. The constructor gives each list, including the
 * inherited Panels and Buttons, an empty instance and sizes both buffers, so callers can add items
 * without null checks. GetIndexPassword overrides the base method and returns offset 1022.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class PanelConfig : LineRootConfig
{
    /// <summary>
    /// Collections start empty; AuxDate is 1024 bytes and Flags holds 32 entries.
    /// </summary>
    public PanelConfig()
    {
        // Devices is typed XmlDevice, so DeviceEntry items stored here are validated through their
        // overridden CheckSettings.
        Devices = [];
        Zones = [];
        Panels = [];
        Buttons = [];
        Links = [];
        CommonRooms = [];

        // GetIndexPassword returns 1022, so any array later assigned to AuxDate needs at least
        // 1023 bytes for that offset to stay inside it.
        AuxDate = new byte[1024];
        Flags = new int[32];
    }

    [Format(Format = 1)]
    public string Password2 { get; set; }

    [Format(Format = 1)]
    public string Password3 { get; set; }

    [Format(Format = 1)]
    public string DataVersion { get; set; }

    [Format(Format = 1)]
    public string CheckPower { get; set; }

    [Format(Format = 1)]
    public string CheckLoopDev { get; set; }

    [Format(Format = 1)]
    public string CheckLeakage { get; set; }

    [Format(Format = 1)]
    public List<XmlDevice> Devices { get; set; }

    [Format(Format = 1)]
    public List<XmlZone> Zones { get; set; }

    [Format(Format = 2)]
    [Display(Name = nameof(ResManager.BuildLink), ResourceType = typeof(ResManager))]
    public List<XmlLink> Links { get; set; }

    [Format(Format = 4)]
    [Display(Name = nameof(ResManager.BuildCommonRoom), ResourceType = typeof(ResManager))]
    public List<XmlCommonRoom> CommonRooms { get; set; }

    public string KeepBadMsg { get; set; }

    public string KeepAttentionMsg { get; set; }

    [Format(Format = 3)]
    public byte[] AuxDate { get; set; }

    // флаги
    public int[] Flags { get; set; }

    [Format(Format = 1)]
    public string NoSound { get; set; }

    [Format(Format = 1)]
    public string Consumption { get; set; }

    [Format(Format = 5)]
    public string Script { get; set; }

    /// <summary>
    /// Fixed reference date of 1 January 2020.
    /// </summary>
    public static readonly DateTime StartDate = new(2020, 1, 1);

    /// <summary>
    /// 1022 is inside the 1024-byte AuxDate set in the constructor.
    /// </summary>
    protected override int GetIndexPassword() => 1022;

}
