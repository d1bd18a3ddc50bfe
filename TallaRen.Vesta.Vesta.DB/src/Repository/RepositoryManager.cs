/*
 * Keeps a whole configuration loaded in one EF Core context and offers the Configurator's add,
 * remove and save operations on it. The constructor loads every set, wraps the context's local
 * views as the "All" collections, fills the filtered collections once and then subscribes to the
 * tracker's events, which refresh those collections when a device, logical node, group or tactic
 * changes. Add methods hang an element into its parent's collections before AddIfNew tracks it.
 * Remove methods unhook an element and remove what depends on it before Remove deletes or forgets
 * it. Nothing reaches the database until Save.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using TallaRen.Vesta.Vesta.DB.Context;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Vesta.DB.Repository;

/// <summary>
/// Loads the whole configuration into the context and keeps it there. The "All" collections are
/// the context's own local views; the filtered ones (root panels, general groups, global
/// tactics) follow the tracker's events, so both stay right when the Configurator rolls changes
/// back through the tracker.
/// </summary>
public sealed class RepositoryManager : IRepositoryManager
{
    /// <summary>Global flags a configuration has (shared by flag-kind global tactics and global partitions).</summary>
    public const int MaxGlobalFlags = 32;

    private readonly VestaDb db;
    private GeneralSetting? generalSetting;

    public RepositoryManager(VestaDb db)
    {
        this.db = db;
        // Load runs before the tracker events are subscribed, so loading does not refresh the
        // filtered collections once per tracked entity.
        Load();

        // These collections stay in step with the context's local view, so added entities appear
        // in them and entities marked Deleted or detached drop out with no extra code.
        AllDevices = db.Devices.Local.ToObservableCollection();
        AllLogicalElements = db.LogicalElements.Local.ToObservableCollection();
        Keyboards = db.Keyboards.Local.ToObservableCollection();
        AllAccessKeys = db.AccessKeys.Local.ToObservableCollection();
        AllDescriptions = db.Descriptions.Local.ToObservableCollection();
        Scripts = db.Scripts.Local.ToObservableCollection();
        RefreshFiltered();

        // Both events are needed: Tracked fires when an entity starts being tracked, and
        // StateChanged when a tracked one changes state, such as Added to Detached on a rollback.
        db.ChangeTracker.Tracked += (_, args) => OnTrackerChanged(args.Entry.Entity);
        db.ChangeTracker.StateChanged += (_, args) => OnTrackerChanged(args.Entry.Entity);
    }

    public ObservableCollection<Device> AllDevices { get; }
    public ObservableCollection<Device> Panels { get; } = new();
    public ObservableCollection<LogicalElement> AllLogicalElements { get; }
    public ObservableCollection<LogicalElement> GeneralGroups { get; } = new();
    public ObservableCollection<Tactic> GlobalTactics { get; } = new();
    public ObservableCollection<Keyboard> Keyboards { get; }
    public ObservableCollection<AccessKey> AllAccessKeys { get; }
    public ObservableCollection<Description> AllDescriptions { get; }
    public ObservableCollection<Script> Scripts { get; }

    /// <summary>The configuration's settings; made (unsaved) if the file has none.</summary>
    public GeneralSetting GeneralSetting
    {
        get
        {
            // The cached setting is reused only while the context still tracks it; once it is
            // detached, the next get looks in the local view again.
            if (generalSetting != null && db.Entry(generalSetting).State != EntityState.Detached) return generalSetting;
            generalSetting = db.GeneralSettings.Local.FirstOrDefault();
            if (generalSetting == null)
            {
                generalSetting = new GeneralSetting { ElementGuid = Guid.NewGuid() };
                // The new setting is tracked as Added, so it is inserted on the next Save.
                db.GeneralSettings.Add(generalSetting);
            }
            return generalSetting;
        }
    }

    #region Load

    private void Load()
    {
        // Each set is loaded into the context, where navigation fix-up links the loaded entities,
        // and the Include calls fill the collection navigations that need them.
        db.GeneralSettings.Load();
        db.Descriptions.Load();
        db.Devices.Include(e => e.ExitsRays).Load();
        // Set<Panel> and Set<Modbus> are used so that navigations of those derived types can be
        // included.
        db.Set<Panel>().Include(e => e.ShowMsgDevices).Include(e => e.AccessKeys).Load();
        db.Set<Modbus>().Include(e => e.ModbusLogicalElements).Load();
        db.Rays.Load();
        db.Groups.Include(e => e.AdditionalGroups).Include(e => e.ReservGroups).Load();
        db.LogicalElements.Load();
        db.Tactics.Load();
        db.TacticElements.Load();
        db.Scripts.Load();
        db.AccessKeys.Include(e => e.Keys).Include(e => e.Keyboards).Include(e => e.DeviceLogicalElements).Include(e => e.ZoneLogicalElements).Load();
        db.Keyboards.Load();
        db.Keys.Include(e => e.DeviceLogicalElements).Include(e => e.ZoneLogicalElements).Load();
        db.Leds.Include(e => e.DeviceLogicalElements).Include(e => e.ZoneLogicalElements).Load();
        db.Sections.Include(e => e.FireZones).Include(e => e.DoorDevices).Include(e => e.LeakageDevices).Include(e => e.DoneOkDevices).Load();
        db.PublicLeds.Include(e => e.Devices).Load();
    }

    #endregion

    #region Filtered collections

    private void OnTrackerChanged(object entity)
    {
        // Only these types feed the filtered collections; a Group change matters because
        // GeneralGroups filters on the node's group.
        if (entity is Device or LogicalElement or Group or Tactic) RefreshFiltered();
    }

    /// <summary>
    /// Deleted entries stay tracked until Save, so they are left out here.
    /// </summary>
    private static bool IsLive(EntityEntry entry) => entry.State is not (EntityState.Deleted or EntityState.Detached);

    private bool refreshing;

    private void RefreshFiltered()
    {
        // Guards against re-entry from tracker events raised while a refresh is running.
        if (refreshing) return;
        refreshing = true;
        var autoDetect = db.ChangeTracker.AutoDetectChangesEnabled;
        // With auto-detect off, Entries() does not run DetectChanges, which could raise
        // StateChanged and call back in; the old setting is restored in finally even if the
        // refresh throws.
        db.ChangeTracker.AutoDetectChangesEnabled = false;
        try
        {
            RefreshFilteredCore();
        }
        finally
        {
            db.ChangeTracker.AutoDetectChangesEnabled = autoDetect;
            refreshing = false;
        }
    }

    private void RefreshFilteredCore()
    {
        // Root panels are sorted by address; a panel with no address sorts as int.MaxValue and
        // comes last.
        Sync(Panels, db.ChangeTracker.Entries<Device>().Where(IsLive).Select(e => e.Entity).Where(e => e is Panel && e.Parent == null)
            .OrderBy(e => e.Address ?? int.MaxValue));
        Sync(GeneralGroups, db.ChangeTracker.Entries<LogicalElement>().Where(IsLive).Select(e => e.Entity)
            .Where(e => e.Group is { IsGeneralGroup: true }).OrderBy(e => e.Group!.GeneralGroupType));
        // A tactic with no parent panel counts as global, which is what AddGlobalTactic sets up by
        // clearing ParentPanel.
        Sync(GlobalTactics, db.ChangeTracker.Entries<Tactic>().Where(IsLive).Select(e => e.Entity).Where(e => e.ParentPanel == null));
    }

    /// <summary>Brings the collection to the wanted items, touching only what differs.</summary>
    private static void Sync<T>(ObservableCollection<T> collection, IEnumerable<T> wanted) where T : class
    {
        // The wanted query is run once, since it is checked against each item of the collection.
        var items = wanted.ToList();
        foreach (var item in collection.Where(item => !items.Contains(item)).ToList())
            collection.Remove(item);
        // Items already present keep their place and new ones are appended, so the wanted order
        // holds in full only when the collection started empty.
        foreach (var item in items.Where(item => !collection.Contains(item)))
            collection.Add(item);
    }

    #endregion

    #region Add

    public void AddDevice(Device device) => AddNewDevices(new List<Device> { device });

    /// <summary>
    /// Stores devices with everything below them; each gets its key and the general settings, and
    /// one that has no logical node gets the one the XML import gives it, under its parent's.
    /// </summary>
    public void AddNewDevices(List<Device> devices)
    {
        // Each given device is expanded to itself plus its descendants, Distinct drops a device
        // met twice (one passed together with its parent), and sorting by depth handles a parent
        // before its children.
        foreach (var device in devices.SelectMany(item => item.Descendants.Prepend(item)).Distinct()
                     .OrderBy(Depth))
        {
            // A setting the device already has is kept.
            device.Setting ??= GeneralSetting;
            if (device.Parent != null && !device.Parent.Children.Contains(device))
                device.Parent.Children.Add(device);
            AddIfNew(device);
            // A device without logical nodes gets the node made by LogicalElementHelper.ForDevice,
            // hung under that node's parent.
            if (device.LogicalElements.Count == 0)
                AddLogicalElements(new List<LogicalElement> { LogicalElementHelper.ForDevice(device) }, true);
        }
    }

    /// <summary>Stores new logical nodes; with <paramref name="attachToParent"/> each is also hung under its parent node.</summary>
    public void AddLogicalElements(List<LogicalElement> elements, bool attachToParent = false)
    {
        foreach (var element in elements)
        {
            // The Contains check keeps a repeated call from putting the same node into its parent
            // twice.
            if (attachToParent && element.Parent != null && !element.Parent.Children.Contains(element))
                element.Parent.Children.Add(element);
            AddIfNew(element);
        }
    }

    public void AddRays(List<Ray> rays, List<LogicalElement> logicalElements)
    {
        foreach (var ray in rays)
        {
            if (ray.ParentPanel != null && !ray.ParentPanel.PanelRays.Contains(ray))
                ray.ParentPanel.PanelRays.Add(ray);
            AddIfNew(ray);
        }
        AddLogicalElements(logicalElements, true);
    }

    public void AddGroups(List<Group> groups, List<LogicalElement> logicalElements)
    {
        foreach (var group in groups)
        {
            if (group.ParentPanel != null && !group.ParentPanel.Groups.Contains(group))
                group.ParentPanel.Groups.Add(group);
            AddIfNew(group);
        }
        AddLogicalElements(logicalElements, true);
    }

    public void AddTactic(Tactic tactic)
    {
        if (tactic.ParentPanel != null && !tactic.ParentPanel.Tactics.Contains(tactic))
            tactic.ParentPanel.Tactics.Add(tactic);
        AddIfNew(tactic);
    }

    public void AddGlobalTactic(Tactic tactic)
    {
        // Clearing ParentPanel is what puts the tactic into GlobalTactics on the next refresh.
        tactic.ParentPanel = null;
        AddIfNew(tactic);
    }

    public void AddTacticElement(TacticElement element)
    {
        // Both sides of the link are set, so the tactic and the logical node each list the
        // element.
        if (element.Tactic != null && !element.Tactic.TacticElements.Contains(element))
            element.Tactic.TacticElements.Add(element);
        if (element.LogicalElement != null && !element.LogicalElement.TacticElements.Contains(element))
            element.LogicalElement.TacticElements.Add(element);
        AddIfNew(element);
    }

    public void AddAccessKey(AccessKey accessKey)
    {
        AddIfNew(accessKey);
    }

    public void AddDescription(Description description)
    {
        if (description.Parent != null)
        {
            // The parent's ElementGuid is copied, so the link is held in ParentGuid as well as in
            // the navigation.
            description.ParentGuid = description.Parent.ElementGuid;
            if (!description.Parent.Children.Contains(description))
                description.Parent.Children.Add(description);
        }
        AddIfNew(description);
    }

    public Script AddScript()
    {
        // The name counts from the scripts already held: with two scripts, the new one is "Script
        // 3".
        var script = new Script { Name = $"Script {Scripts.Count + 1}", Code = string.Empty };
        db.Scripts.Add(script);
        return script;
    }

    #endregion

    #region Remove

    /// <summary>Removes devices with everything below them, their keyboards and their logical nodes.</summary>
    public void RemoveDevices(List<Device> devices)
    {
        // The list is built before the loop, since removing devices from their parents' Children
        // changes the descendants being enumerated.
        foreach (var device in devices.SelectMany(item => item.Descendants.Prepend(item)).Distinct().Reverse().ToList())
        {
            device.Parent?.Children.Remove(device);
            // A device's logical nodes, their subtrees and tactic links are removed before the
            // device itself.
            RemoveLogicalNodes(device.LogicalElements.ToList());
            Remove(device);
        }
    }

    /// <summary>The device leaves every zone: its nodes in zones go (its own node stays), and it no longer drives any zone's outputs.</summary>
    public void RemoveDeviceInZone(Device device)
    {
        // Only nodes tied to a zone element are taken, so the device's own node stays.
        var zoneNodes = device.LogicalElements.Where(item => item.ZoneElement != null).ToList();
        RemoveLogicalNodes(zoneNodes);
        zoneNodes.ForEach(item => device.LogicalElements.Remove(item));
        // The device is dropped from each zone's exit devices and then its own list is cleared, so
        // neither side keeps the link.
        device.ExitsRays.ForEach(ray => ray.ExitsDevices.Remove(device));
        device.ExitsRays.Clear();
    }

    /// <summary>Removes fire zones, given by their root nodes, with every node under them.</summary>
    public void RemoveRays(List<LogicalElement> rayElements)
    {
        // Nodes that have no fire zone are skipped.
        foreach (var element in rayElements.Where(item => item.Ray != null))
        {
            var ray = element.Ray!;
            ray.ParentPanel?.PanelRays.Remove(ray);
            RemoveLogicalNodes(new List<LogicalElement> { element });
            Remove(ray);
        }
    }

    /// <summary>Removes protection zones, given by their root nodes, with every node under them.</summary>
    public void RemoveGroups(List<LogicalElement> groupElements)
    {
        foreach (var element in groupElements.Where(item => item.Group != null))
        {
            var group = element.Group!;
            group.ParentPanel?.Groups.Remove(group);
            RemoveLogicalNodes(new List<LogicalElement> { element });
            Remove(group);
        }
    }

    public void RemoveTactics(List<Tactic> tactics)
    {
        foreach (var tactic in tactics.ToList())
        {
            tactic.ParentPanel?.Tactics.Remove(tactic);
            // The loop runs over a copy, since RemoveTacticElement takes each element out of
            // TacticElements.
            tactic.TacticElements.ToList().ForEach(RemoveTacticElement);
            Remove(tactic);
        }
    }

    /// <summary>
    /// Global tactics have no parent panel, so only their elements and the tactics themselves are
    /// removed.
    /// </summary>
    public void RemoveGlobalTactics(List<Tactic> tactics) => RemoveTactics(tactics);

    public void RemoveTacticElement(TacticElement element)
    {
        element.Tactic?.TacticElements.Remove(element);
        element.LogicalElement?.TacticElements.Remove(element);
        Remove(element);
    }

    public void RemoveAccessKey(List<AccessKey> accessKeys) => accessKeys.ToList().ForEach(Remove);

    public void RemoveDescription(List<Description> descriptions)
    {
        foreach (var description in descriptions.ToList())
        {
            description.Parent?.Children.Remove(description);
            RemoveDescriptionTree(description);
        }
    }

    public void RemoveScripts(List<Script> scripts)
    {
        foreach (var script in scripts.ToList())
        {
            // The panel's reference to the script is cleared before the script is removed.
            if (script.Panel != null) script.Panel.Script = null;
            Remove(script);
        }
    }

    private void RemoveDescriptionTree(Description description)
    {
        // Children go first, so the whole subtree is removed depth-first before the description
        // itself.
        description.Children.ToList().ForEach(RemoveDescriptionTree);
        Remove(description);
    }

    /// <summary>Removes logical nodes with their subtrees and their tactic links.</summary>
    private void RemoveLogicalNodes(List<LogicalElement> elements)
    {
        foreach (var element in elements)
        {
            // Subtrees are removed before their root; the copies keep the loops valid while
            // Children shrink.
            RemoveLogicalNodes(element.Children.ToList());
            element.TacticElements.ToList().ForEach(RemoveTacticElement);
            element.Parent?.Children.Remove(element);
            Remove(element);
        }
    }

    #endregion

    /// <summary>
    /// Counts flag global tactics plus global partitions against the limit: 20 tactics and 11
    /// partitions give 31 &lt; 32, true; one more makes 32, false.
    /// </summary>
    public bool CheckFlagCount() =>
        GlobalTactics.Count(item => item.GlobalTactic == EGlobalTactic.Flag)
        + db.Rays.Local.Count(item => item.ERayType == ERayType.GlobalPartition) < MaxGlobalFlags;

    public void Save() => db.SaveChanges();

    #region Helpers

    /// <summary>
    /// Starts tracking an element, and whatever new hangs off it, as new; keys are given by the
    /// context on adding. An element the context already holds stays as it is, and what was
    /// newly hung off it is picked up.
    /// </summary>
    private void AddIfNew(object entity)
    {
        var entry = db.Entry(entity);
        switch (entry.State)
        {
            case EntityState.Detached:
                // An untracked element is added, and EF Core also adds the untracked entities
                // reachable from it.
                db.Add(entity);
                break;
            case EntityState.Deleted:
                // An element marked for deletion and added again is brought back as Modified
                // rather than inserted twice.
                entry.State = EntityState.Modified;
                break;
            default:
                // An already tracked element is left as it is, and DetectChanges picks up new
                // entities hung off it since.
                db.ChangeTracker.DetectChanges();
                break;
        }
    }

    /// <summary>
    /// A root panel has depth 0, a module under it 1 and a sub-module under that 2.
    /// </summary>
    private static int Depth(Device device) => device.Parent == null ? 0 : Depth(device.Parent) + 1;

    /// <summary>Deletes a stored element, or forgets one that was never saved.</summary>
    private void Remove(object entity)
    {
        var entry = db.Entry(entity);
        if (entry.State == EntityState.Detached) return;
        // An element never saved is detached, so no insert is sent for it; a stored one is marked
        // Deleted and goes on the next Save.
        entry.State = entry.State == EntityState.Added ? EntityState.Detached : EntityState.Deleted;
    }

    #endregion
}
