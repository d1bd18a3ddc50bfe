using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// Zone and Partition use literal Russian names, while GlobalPartition uses a resource key.
/// </summary>
public enum ERayType
{
    [Display(Name = "Зона")]
    Zone = 0,
    [Display(Name = "Раздел")]
    Partition = 1,
    [Display(Name = nameof(ResManager.GlobalPartition), ResourceType = typeof(ResManager))]
    GlobalPartition = 2,

    // Used by the Configurator.
    Cnopka = 3,
    CnopkaOk = 4,
    Common = 5,
    Default = 6,
    ExternalPult = 7,
    Fire = 8,
    FireRelay = 9,
    Global = 10,
    Good = 11,
    InformationCircuit = 12,
    Main = 13,
    Ray = 14,
    STU = 15,
    Section = 16,
    SignalOut = 17,
    SubSection = 18,
    Up = 19,
    ZoneOut = 20,
    Лифт = 21
}
