/*
 * Describes a protection zone of a panel, or a general group of the whole configuration, with its
 * start, stop and failure behaviour and its links to extra and reserve groups. CopySetting takes
 * over the twenty-two behaviour settings but not the name, address, general-group fields, panel,
 * logical node or links, so a copy keeps its own place. The two list properties expose
 * AdditionalGroups and ReservGroups to selection grids through LinkSelection, with a filter that
 * accepts every group. AddressString depends on IsGeneralGroup and on whether a panel is set.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>Protection zone of a panel, or one of the four general groups of the configuration.</summary>
public class Group : ICopySettings<Group>
{
    /// <summary>Highest zone address a panel takes.</summary>
    public const int MaxGroupAddress = 255;

    /// <summary>
    /// The key is not written to JSON, so a serialized group carries no key.
    /// </summary>
    [JsonIgnore]
    public Guid ElementGuid { get; set; }

    public string? Name { get; set; }
    public int Address { get; set; }
    /// <summary>
    /// When true, AddressString shows the group's name in place of a dotted address.
    /// </summary>
    public bool IsGeneralGroup { get; set; }
    public EGeneralGroupType GeneralGroupType { get; set; }
    public EZoneExitType Type { get; set; }
    public EGroupType GroupType { get; set; }
    public EAutoOnInit AutoOnInit { get; set; }
    public EStateBlocked Blocked { get; set; }
    public EInitOn InitOn { get; set; }
    public EResumeStartRestart ResumeStartRestart { get; set; }
    public EStopIfNoStart StopIfNoStart { get; set; }
    public bool FailureIfAuxFailure { get; set; }
    public bool FailureIfReserveFailure { get; set; }
    public bool IgnoreReset { get; set; }
    public bool IsSoundZone { get; set; }
    public bool RestoreAutoOnDoor { get; set; }
    public bool SkipStartMsg { get; set; }
    public bool StartReserveIfSuccessOff { get; set; }
    public bool StopIfStartReserve { get; set; }
    public int StartDelay { get; set; }
    public int StartDelay2 { get; set; }
    public int StartDelay3 { get; set; }
    public int StartStepCount { get; set; }
    public int StartStepTime { get; set; }
    public int StartSuccessTime { get; set; }
    public int StopDelay { get; set; }

    [JsonIgnore]
    public Panel? ParentPanel { get; set; }

    /// <summary>The zone's root node in the logical tree.</summary>
    [JsonIgnore]
    public LogicalElement? LogicalElement { get; set; }

    /// <summary>
    /// These four link lists are left out of JSON, so a serialized group carries none of its links.
    /// </summary>
    [JsonIgnore]
    public List<Group> AdditionalGroups { get; set; } = new();

    [JsonIgnore]
    public List<Group> ParentAdditionalGroups { get; set; } = new();

    [JsonIgnore]
    public List<Group> ReservGroups { get; set; } = new();

    [JsonIgnore]
    public List<Group> ParentReservGroups { get; set; } = new();

    // The picks of the tactics section's extra and reserve zone grids, as the stored links.
    [NotMapped, JsonIgnore]
    public ObservableCollection<object> AdditionalGroupsList => LinkSelection<Group>.Observe(AdditionalGroups, _ => true);

    [NotMapped, JsonIgnore]
    public ObservableCollection<object> ReservGroupsList => LinkSelection<Group>.Observe(ReservGroups, _ => true);

    /// <summary>
    /// This is fixed at 255 for every group, general ones included, and the free-address list
    /// counts from 1 up to it.
    /// </summary>
    [NotMapped, JsonIgnore]
    public int MaxAddress => MaxGroupAddress;

    /// <summary>Takes over the zone settings of another zone (not its name, address, panel or links).</summary>
    public void CopySetting(Group element)
    {
        // A null element throws here, before any setting is written.
        Type = element.Type;
        GroupType = element.GroupType;
        AutoOnInit = element.AutoOnInit;
        Blocked = element.Blocked;
        InitOn = element.InitOn;
        ResumeStartRestart = element.ResumeStartRestart;
        StopIfNoStart = element.StopIfNoStart;
        FailureIfAuxFailure = element.FailureIfAuxFailure;
        FailureIfReserveFailure = element.FailureIfReserveFailure;
        IgnoreReset = element.IgnoreReset;
        IsSoundZone = element.IsSoundZone;
        RestoreAutoOnDoor = element.RestoreAutoOnDoor;
        SkipStartMsg = element.SkipStartMsg;
        StartReserveIfSuccessOff = element.StartReserveIfSuccessOff;
        StopIfStartReserve = element.StopIfStartReserve;
        StartDelay = element.StartDelay;
        StartDelay2 = element.StartDelay2;
        StartDelay3 = element.StartDelay3;
        StartStepCount = element.StartStepCount;
        StartStepTime = element.StartStepTime;
        StartSuccessTime = element.StartSuccessTime;
        StopDelay = element.StopDelay;
    }

    /// <summary>
    /// A general group shows its name, or an empty string when it has none. Otherwise zone 5 on
    /// panel 2 gives "2.5", and with no panel just "5".
    /// </summary>
    [NotMapped, JsonIgnore]
    public string AddressString => IsGeneralGroup ? Name ?? string.Empty : ParentPanel == null ? Address.ToString() : $"{ParentPanel.Address}.{Address}";
}
