namespace TallaRen.Vesta.Vesta.DB;

/// <summary>
/// The whole configuration, loaded once into one tracked context. The collections are live: what
/// is added or removed here (or dropped from the context's tracker) shows in them at once. Nothing
/// is written to the file before <see cref="Save"/>.
/// </summary>
public interface IRepositoryManager
{
    ObservableCollection<Device> AllDevices { get; }

    /// <summary>The panels at the root; keyboards and Modbus gateways at the root are in <see cref="AllDevices"/> only.</summary>
    ObservableCollection<Device> Panels { get; }

    ObservableCollection<LogicalElement> AllLogicalElements { get; }

    /// <summary>Root nodes of the four general groups.</summary>
    ObservableCollection<LogicalElement> GeneralGroups { get; }

    /// <summary>Tactics that belong to no panel.</summary>
    ObservableCollection<Tactic> GlobalTactics { get; }

    ObservableCollection<Keyboard> Keyboards { get; }
    ObservableCollection<AccessKey> AllAccessKeys { get; }
    ObservableCollection<Description> AllDescriptions { get; }
    ObservableCollection<Script> Scripts { get; }
    GeneralSetting GeneralSetting { get; }

    void AddDevice(Device device);
    void AddNewDevices(List<Device> devices);
    void AddLogicalElements(List<LogicalElement> elements, bool attachToParent = false);
    void AddRays(List<Ray> rays, List<LogicalElement> logicalElements);
    void AddGroups(List<Group> groups, List<LogicalElement> logicalElements);
    void AddTactic(Tactic tactic);
    void AddGlobalTactic(Tactic tactic);
    void AddTacticElement(TacticElement element);
    void AddAccessKey(AccessKey accessKey);
    void AddDescription(Description description);
    Script AddScript();

    void RemoveDevices(List<Device> devices);
    void RemoveDeviceInZone(Device device);
    void RemoveRays(List<LogicalElement> rayElements);
    void RemoveGroups(List<LogicalElement> groupElements);
    void RemoveTactics(List<Tactic> tactics);
    void RemoveGlobalTactics(List<Tactic> tactics);
    void RemoveTacticElement(TacticElement element);
    void RemoveAccessKey(List<AccessKey> accessKeys);
    void RemoveDescription(List<Description> descriptions);
    void RemoveScripts(List<Script> scripts);

    /// <summary>True while another global flag can be taken (flag-kind global tactics and global partitions share them).</summary>
    bool CheckFlagCount();

    void Save();
}
