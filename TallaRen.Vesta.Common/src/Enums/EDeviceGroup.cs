/*
 * Sorts device kinds into groups for display. Members 0 through 16 each map through a Display
 * attribute to a ResManager resource key, which DisplayAttribute.GetName resolves to a localized
 * label. Members 17 through 23 carry no Display attribute, so a Display lookup on them finds
 * nothing.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EDeviceGroup
{
    /// <summary>
    /// These numbers do not line up with EDeviceMode: Panel is 1 here but 0 there, and IC is 0 here
    /// but 9 there. An integer cast between the two enums therefore lands on a different member.
    /// </summary>
    [Display(Name = "IC", ResourceType = typeof(ResManager))]
    IC = 0,

    [Display(Name = "Panels", ResourceType = typeof(ResManager))]
    Panel = 1,

    [Display(Name = "Keyboards", ResourceType = typeof(ResManager))]
    Keyboard = 2,

    [Display(Name = "EntryModule", ResourceType = typeof(ResManager))]
    EntryModule = 3,

    [Display(Name = "ExitModule", ResourceType = typeof(ResManager))]
    ExitModule = 4,

    [Display(Name = "EntryExitModule", ResourceType = typeof(ResManager))]
    EntryExitModule = 5,

    [Display(Name = "Detector", ResourceType = typeof(ResManager))]
    Detector = 6,

    [Display(Name = "StartModule", ResourceType = typeof(ResManager))]
    StartModule = 7,

    [Display(Name = "Annunciator", ResourceType = typeof(ResManager))]
    Annunciator = 8,

    [Display(Name = "AnnunciatorEridan", ResourceType = typeof(ResManager))]
    AnnunciatorEridan = 9,

    [Display(Name = "PowerSupples", ResourceType = typeof(ResManager))]
    PowerSupply = 10,

    [Display(Name = "VoltageModule", ResourceType = typeof(ResManager))]
    VoltageModule = 11,

    [Display(Name = "DetectorEridan", ResourceType = typeof(ResManager))]
    DetectorEridan = 12,

    [Display(Name = "DetectorExEridan", ResourceType = typeof(ResManager))]
    DetectorExEridan = 13,

    [Display(Name = "StartModuleEridan", ResourceType = typeof(ResManager))]
    StartModuleEridan = 14,

    [Display(Name = "StartModuleExEridan", ResourceType = typeof(ResManager))]
    StartModuleExEridan = 15,

    [Display(Name = "AnnunciatorExEridan", ResourceType = typeof(ResManager))]
    AnnunciatorExEridan = 16,

    // Used by the Configurator.
    FactorialManual = 17,
    Fasill = 18,
    FewLB = 19,
    InformationalDevices = 20,
    Launch = 21,
    Signaling = 22,
    Verus = 23
}
