/*
 * Exercises the configuration database layer against real SQLite files in a per-test scratch
 * folder. Open makes and records a new VestaDb context, NewSeededConfiguration runs DbInitializer
 * on one context and returns a RepositoryManager over a second one, and Build fills that manager
 * with a small panel configuration. Most tests change the configuration through the manager, call
 * Save and then read it back through a manager on yet another context, so only what reached the
 * file is checked. Dispose closes every recorded context and clears the connection pools before
 * deleting the folder.
 */
using System.Collections;
using DevExpress.XtraEditors.DXErrorProvider;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Extension;
using TallaRen.Vesta.Configurator.BuilderXML.Builder;
using TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Builder;
using TallaRen.Vesta.Configurator.Data;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using TallaRen.Vesta.Vesta.DB.Repository;
using VestaContext = TallaRen.Vesta.Vesta.DB.Context.VestaDb;

namespace TallaRen.Vesta.Vesta.DB.Tests;

/// <summary>A configuration file in a scratch folder, created and seeded by the Configurator's initializer.</summary>
public sealed class DataLayerTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder and file.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("vestadb").FullName;
    /// <summary>
    /// Holds every context that Open makes, so that Dispose can close them all.
    /// </summary>
    private readonly List<VestaContext> contexts = new();

    private string FilePath => Path.Combine(folder, "config.db");

    /// <summary>
    /// A null path means config.db in the folder. Each call gives a fresh context with an empty
    /// change tracker, which is why reads through it show the stored rows rather than objects a
    /// test still holds in memory.
    /// </summary>
    private VestaContext Open(string? path = null)
    {
        var options = new DbContextOptionsBuilder<VestaContext>()
            .UseSqlite($"Data Source={path ?? FilePath}", o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery))
            .Options;
        var db = new VestaContext(options);
        contexts.Add(db);
        return db;
    }

    private async Task<RepositoryManager> NewSeededConfiguration(string? path = null)
    {
        // The initializer and the returned manager work on different contexts, so the manager
        // starts from what the initializer wrote to the file.
        await new DbInitializer(Open(path), NullLogger<DbInitializer>.Instance).InitializeAsync();
        return new RepositoryManager(Open(path));
    }

    public void Dispose()
    {
        // The order matters. Contexts are closed first, then the pooled SQLite connections, which
        // can keep the file open, are cleared; only then can the folder and its database files be
        // deleted.
        contexts.ForEach(db => db.Dispose());
        SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    [Fact]
    public async Task NewFileIsCreatedInWalModeAndSeeded()
    {
        var db = Open();
        await new DbInitializer(db, NullLogger<DbInitializer>.Instance).InitializeAsync();
        // A second start finds the seed data and adds nothing.
        await new DbInitializer(Open(), NullLogger<DbInitializer>.Instance).InitializeAsync();

        Assert.True(File.Exists(FilePath));
        // The -wal file beside the database shows that the file is in write-ahead-log journal
        // mode.
        Assert.True(File.Exists(FilePath + "-wal"));
        var manager = new RepositoryManager(Open());
        // The seeded descriptions include child entries, and all of them are marked as defaults.
        Assert.Contains(manager.AllDescriptions, item => item.Parent != null);
        Assert.All(manager.AllDescriptions, item => Assert.True(item.IsDefaultDescription));
        Assert.NotNull(manager.GeneralSetting);
        Assert.Contains(ETextForLoading.Address, manager.GeneralSetting.TextSettingDetector);
        // The seed makes four general groups, and the failure group has two branches.
        Assert.Equal(4, manager.GeneralGroups.Count);
        Assert.Equal(2, manager.GeneralGroups.Single(item => item.Group!.GeneralGroupType == EGeneralGroupType.Failure).Children.Count);
        // Only a group with an inputs branch, the failure group, takes an input: one that reports
        // a failure.
        foreach (var type in new[] { ETypeEntry.Starting, ETypeEntry.Defect })
            Assert.All(manager.GeneralGroups, item => Assert.Equal(
                type == ETypeEntry.Defect && item.Children.Any(branch => branch.GroupDevice == EGroupDevice.Entry),
                ZoneHelper.IsDeviceDropGeneralGroup(new EntryDevice { Type = EDeviceType.FireDetector, TypeEntry = type }, item.Group!)));
    }

    /// <summary>A panel with a loop, a smoke detector and a sounder, a fire zone, a protection zone, a tactic, a keyboard and an access key.</summary>
    private static (Panel Panel, IPDDevice Detector, SirenDevice Siren, Ray Ray, LogicalElement RayRoot) Build(RepositoryManager manager)
    {
        // The loop sits under the panel and holds the detector, while the sounder sits directly
        // under the panel; the detector's address string later reads "1.1.2".
        var panel = new Panel { Type = EDeviceType.Panel, Name = "Panel 1", Address = 1, Active = true };
        var loop = new Device { Type = EDeviceType.Loop, Name = "Loop 1", Address = 1, Active = true, Parent = panel, ParentPanel = panel };
        var detector = new IPDDevice { Type = EDeviceType.Vesta_S, Name = "Smoke 1", Address = 2, Active = true, Parent = loop, ParentPanel = panel, PreDust = EPreDust.P90 };
        var siren = new SirenDevice { Type = EDeviceType.Ringer, Name = "Sounder 1", Address = 3, Active = true, Parent = panel, ParentPanel = panel, Signal = EExitTypeSignal.OnFire };
        panel.Children.AddRange(new Device[] { loop, siren });
        loop.Children.Add(detector);
        var keyboard = new Keyboard { Device = panel, Name = "Keyboard" };
        var key = new Key { Keyboard = keyboard, Address = 1, Name = "Key 1" };
        keyboard.Keys.Add(key);
        panel.Keyboard = keyboard;
        // Only the panel is handed over. The read-back test counts all four devices, so its
        // subtree is stored with it.
        manager.AddNewDevices(new List<Device> { panel });
        foreach (var device in new Device[] { panel, loop, detector, siren })
            device.ChangeAddressString();

        // The fire zone lists the sounder as an exit. Its root node carries the Ray, one leaf node
        // points at the detector, and both nodes are passed to AddRays.
        var ray = new Ray { Name = "Fire zone 1", Address = 1, ERayType = ERayType.Zone, ParentPanel = panel };
        ray.ExitsDevices.Add(siren);
        var rayRoot = new LogicalElement { Ray = ray, Name = ray.Name };
        var rayLeaf = new LogicalElement { Parent = rayRoot, Device = detector, Name = detector.Name };
        rayRoot.Children.Add(rayLeaf);
        manager.AddRays(new List<Ray> { ray }, new List<LogicalElement> { rayRoot, rayLeaf });

        // Numbered as the add-zone dialog numbers it: the fire zone holds 1.
        var group = new Group { Name = "Zone 1", Address = LogicalElementHelper.GetAddress(LogicalElementHelper.OwnElement(panel)!, new List<Group>()), ParentPanel = panel, StartDelay = 30 };
        // With 1 taken, the group gets 2, which a later test checks. The root node carries the
        // Group, and the sounder hangs under an Exits branch rather than directly under the root.
        var groupRoot = new LogicalElement { Group = group, Name = group.Name };
        var exits = new LogicalElement { Parent = groupRoot, GroupDevice = EGroupDevice.Exit, Name = "Exits" };
        var exitLeaf = new LogicalElement { Parent = exits, Device = siren, Name = siren.Name };
        groupRoot.Children.Add(exits);
        exits.Children.Add(exitLeaf);
        manager.AddGroups(new List<Group> { group }, new List<LogicalElement> { groupRoot, exits, exitLeaf });

        // The tactic takes the fire zone's root node as its input and the group's root node as its
        // output.
        var tactic = new Tactic { Name = "Task 1", ParentPanel = panel, Type = ETacticType.Firefighter };
        manager.AddTactic(tactic);
        manager.AddTacticElement(new TacticElement { Tactic = tactic, LogicalElement = rayRoot, Type = ETypeTacticElement.Input });
        manager.AddTacticElement(new TacticElement { Tactic = tactic, LogicalElement = groupRoot, Type = ETypeTacticElement.Output });

        var accessKey = new AccessKey { Name = "Duty", Code = "1234", Action = EAccessKeyAction.ResetZone };
        accessKey.ZoneLogicalElements.Add(groupRoot);
        manager.AddAccessKey(accessKey);
        // Bound as the access-keys section's grids pick a panel and a keyboard key.
        accessKey.Panels.Add(panel);
        ((IList)accessKey.KeyboardElementsList).Add(key);
        return (panel, detector, siren, ray, rayRoot);
    }

    [Fact]
    public async Task ConfigurationIsSavedAndReadBackInANewContext()
    {
        var manager = await NewSeededConfiguration();
        var built = Build(manager);
        // Adding gives each device a non-empty ElementGuid before anything is saved.
        Assert.All(manager.AllDevices, item => Assert.NotEqual(Guid.Empty, item.ElementGuid));
        Assert.Contains(built.Panel, manager.Panels);
        manager.Save();

        // A manager on a fresh context sees only what Save wrote.
        var read = new RepositoryManager(Open());
        var panel = Assert.IsType<Panel>(Assert.Single(read.Panels));
        // The panel's setting is the same instance as the manager's general setting, so both refer
        // to one stored entity.
        Assert.Same(read.GeneralSetting, panel.Setting);
        // Panel, loop, detector and sounder make four devices in all.
        Assert.Equal(4, read.AllDevices.Count);
        var detector = Assert.IsType<IPDDevice>(read.AllDevices.Single(item => item.Name == "Smoke 1"));
        Assert.Equal(EPreDust.P90, detector.PreDust);
        Assert.Equal("1.1.2", detector.AddressString);
        // The detector's parent is the loop, whose parent is the panel.
        Assert.Same(panel, detector.Parent!.Parent);

        var ray = Assert.Single(panel.Rays);
        // The link between detector and fire zone is checked from both ends: through the zone's
        // elements and through the detector's Rays.
        Assert.Same(detector, Assert.Single(ray.GetLogicalElements()).Device);
        var siren = Assert.IsType<SirenDevice>(Assert.Single(ray.ExitsDevices));
        Assert.Same(siren, Assert.Single(ray.FireDevicesList));
        Assert.Same(ray, Assert.Single(detector.Rays));

        var group = Assert.Single(panel.Groups);
        Assert.Equal(30, group.StartDelay);
        // The path runs from the group root to its Exits branch and then to the sounder's leaf.
        Assert.Same(siren, group.LogicalElement!.Children.Single().Children.Single().Device);

        var tactic = Assert.Single(panel.Tactics);
        Assert.Equal(2, tactic.TacticElements.Count);
        // The fire zone's LogicalElement is the root node that Build made, so the tactic input
        // survived the save.
        Assert.Contains(tactic.TacticElements, item => item.LogicalElement == ray.LogicalElement && item.Type == ETypeTacticElement.Input);

        var keyboard = Assert.Single(read.Keyboards);
        Assert.Same(panel, keyboard.Device);
        var accessKey = Assert.Single(read.AllAccessKeys);
        Assert.Equal("1234", accessKey.Code);
        Assert.Same(panel, Assert.Single(accessKey.Panels));
        Assert.Same(keyboard.Keys.Single(), Assert.Single(accessKey.Keys));
        Assert.Same(group.LogicalElement, Assert.Single(accessKey.ZoneLogicalElements));
    }

    /// <summary>
    /// The Configurator's XML builders write the panel's zones, tactic and access key, and a
    /// display unit's led with the fire zone picked for it; its import builds them again in
    /// another file, with the same numbers, kinds, blocked states, devices and elements, the
    /// devices named and addressed as the add dialog makes them.
    /// </summary>
    [Fact]
    public async Task ZonesAndTacticGoOutToXmlAndComeBackAsTheyWere()
    {
        var manager = await NewSeededConfiguration();
        var built = Build(manager);
        // Serial numbers and states are set on the exported panel and sounder before the export,
        // and the fire zone is left unblocked.
        built.Panel.SerialNumber = "10300123";
        built.Ray.Blocked = EStateBlocked.Off;
        (built.Siren.SerialNumber, built.Siren.State) = ("30000001", true);
        built.Siren.FailureOffDelay = 7;
        // A standalone D64 display unit at address 2 gets its own keyboard and becomes a second
        // root of the export.
        var unit = new Device { Type = EDeviceType.D64, Name = "Unit 1", Address = 2, SerialNumber = "10203001", Active = true, State = true };
        unit.Keyboard = KeyboardHelper.AddKeyboard(unit);
        manager.AddNewDevices(new List<Device> { unit });
        // Picked as the keyboard element dialog hands it on.
        var led = unit.Keyboard.Leds.First();
        // The led shows the fire zone built above, through that zone's root node.
        led.Mode = ELedMode.FireZone;
        led.RaysLogicalElementsList = new List<object> { built.RayRoot };
        // A key given an action and no access, as the dialog leaves it.
        var key = unit.Keyboard.Keys.First();
        (key.Access, key.Action) = (EKeyAccess.Nothing, EKeyAction.BlockDeviceOn);
        // The key acts on the sounder through the sounder's own node.
        key.DeviceLogicalElements.Add(LogicalElementHelper.OwnElement(built.Siren)!);
        // The protection zone's extra and reserve zones.
        var zones = new[] { new Group { Name = "Zone 3", Address = 3 }, new Group { Name = "Zone 4", Address = 4 } };
        // The extra zones get only a root node with no branches, and they take the numbers 3 and
        // 4.
        foreach (var zone in zones)
        {
            zone.ParentPanel = built.Panel;
            manager.AddGroups(new List<Group> { zone }, new List<LogicalElement> { new() { Group = zone, Name = zone.Name } });
        }
        var protectionZone = built.Panel.Groups.Single(item => item.Name == "Zone 1");
        protectionZone.AdditionalGroups.Add(zones[0]);
        protectionZone.ReservGroups.Add(zones[1]);
        var roots = new List<Device> { built.Panel, unit };
        // Saved first, as the export does.
        manager.Save();
        // The panel is exported in its own format, with both roots and the global tactics. The
        // display unit's keyboard is exported separately with format 0.
        var config = BuilderPanelConfig.BuildPanelConfig(built.Panel, built.Panel.Format, roots, manager.GlobalTactics, manager);
        // A file may leave out the next zone of a zone in no room.
        config.Zones.OfType<ZKPS>().Single().NextZoneInRoom = null;
        var keyboardConfig = BuilderKeyboardConfig.BuildKeyboardConfig(unit.Keyboard, 0, roots, manager);

        // The import goes into a second seeded file in the same folder, so no object of the first
        // context is shared.
        var copy = await NewSeededConfiguration(Path.Combine(folder, "import.db"));
        var import = new PanelBuilderConfiguration(copy);
        // GetCompareDevices builds the devices from the panel file, and its first result is the
        // panel. The display unit arrives from that file as a device with a keyboard.
        var panel = (Panel)import.GetCompareDevices(config).First();
        import.Save();
        // The unit's own file replaces what the panel's file made of it, once compared with it.
        var placeholder = copy.AllDevices.Single(item => item.SerialNumber == unit.SerialNumber);
        Assert.NotNull(placeholder.Keyboard);
        var keyboardImport = new KeyboardBuilderConfiguration(copy);
        var keyboard = keyboardImport.GetCompareKeyboard(keyboardConfig).Keyboard!;
        // The placeholder is removed before the keyboard import is saved, so the keyboard read
        // from the unit's own file is the one checked below.
        copy.RemoveDevices(new List<Device> { placeholder });
        keyboardImport.Save();

        var ray = Assert.Single(panel.Rays);
        Assert.Equal((ERayType.Zone, EStateBlocked.Off), (ray.ERayType, ray.Blocked));
        // The fire zone holds 1, so the protection zone is the one at 2.
        var group = panel.Groups.Single(item => item.Address == 2);
        Assert.Equal((EZoneExitType.APT, EStateBlocked.On), (group.Type, group.Blocked));
        Assert.Equal((3, 4), (Assert.Single(group.AdditionalGroups).Address, Assert.Single(group.ReservGroups).Address));
        // Zone numbers name one zone of either kind, so the sounder comes back in both of its
        // zones, and a new zone takes a number that no zone holds.
        Assert.Equal((1, 2), (ray.Address, group.Address));
        var siren = Assert.IsType<SirenDevice>(Assert.Single(ray.ExitsDevices));
        // The sounder's failure-off delay of 7 survives, and its failure delay, never set, reads
        // 0.
        Assert.Equal((0, 7), (siren.FailureDelay, siren.FailureOffDelay));
        Assert.Same(siren, group.LogicalElement!.Children.Single(item => item.GroupDevice == EGroupDevice.Exit).Children.Single().Device);
        // Zones hold 1 to 4 in the copy, so the next free zone number is 5.
        Assert.Equal(5, LogicalElementHelper.GetAddress(LogicalElementHelper.OwnElement(panel)!, new List<Ray>()));
        // Panel address 1 and sounder address 3 directly under it give "1.3", as in the source
        // file.
        Assert.Equal(("1", "1.3"), (panel.AddressString, siren.AddressString));
        // Each own node's name equals the display text of its device's type.
        Assert.All(new Device[] { panel, siren }, device => Assert.Equal(EnumHelper.GetDisplayValue(device.Type), LogicalElementHelper.OwnElement(device)!.Name));
        var tactic = Assert.Single(panel.Tactics);
        Assert.Equal(ETacticType.Firefighter, tactic.Type);
        Assert.Contains(tactic.TacticElements, item => item.LogicalElement == ray.LogicalElement && item.Type == ETypeTacticElement.Input);
        Assert.Contains(tactic.TacticElements, item => item.LogicalElement == group.LogicalElement && item.Type == ETypeTacticElement.Output);
        var accessKey = Assert.Single(copy.AllAccessKeys);
        // The access key comes back switching zones and tied to the protection zone's root node.
        Assert.Equal((EAccessKeyAction.ResetZone, ESwitchElement.Zone), (accessKey.Action, accessKey.ESwitchElement));
        Assert.Same(group.LogicalElement, Assert.Single(accessKey.ZoneLogicalElements));
        Assert.Same(panel, Assert.Single(accessKey.Panels));
        Assert.Equal(ELedMode.FireZone, keyboard.Leds.First().Mode);
        Assert.Same(ray.LogicalElement, Assert.Single(keyboard.Leds.First().ZoneLogicalElements));
        var importedKey = keyboard.Keys.First();
        Assert.Equal((EKeyAccess.Nothing, EKeyAction.BlockDeviceOn), (importedKey.Access, importedKey.Action));
        Assert.Same(siren, Assert.Single(importedKey.DeviceLogicalElements).Device);
    }

    /// <summary>
    /// An address that another active device of the same dotted space holds, a sibling or the input
    /// of a module that takes no address, is flagged on both devices, as the device grid's free
    /// addresses leave it out; moving one to a free address clears both.
    /// </summary>
    [Fact]
    public async Task DeviceAtAnAddressAnotherDeviceOfItsSpaceHoldsIsFlaggedUntilMoved()
    {
        var manager = await NewSeededConfiguration();
        var detector = Build(manager).Detector;
        // A sibling detector and an input under a module on the same loop are both added without
        // an address.
        var second = new IPDDevice { Type = EDeviceType.Vesta_S, Name = "Smoke 2", Active = true, Parent = detector.Parent, ParentPanel = detector.ParentPanel };
        var module = new Device { Type = EDeviceType.MultiInputModule8, Name = "Module 1", Active = true, Parent = detector.Parent, ParentPanel = detector.ParentPanel };
        var input = new EntryDevice { Type = EDeviceType.ArmSecurity, Name = "Input 1", Active = true, Parent = module, ParentPanel = detector.ParentPanel };
        manager.AddNewDevices(new List<Device> { second, module, input });

        foreach (var other in new Device[] { second, input })
        {
            // Validate fills Errors per property. Both devices are validated after each move,
            // because a clash is flagged on each side and clears on each side.
            var devices = new[] { detector, other };
            other.Address = detector.Address;
            devices.ForEach(item => item.Validate());
            Assert.All(devices, item => Assert.Equal(ErrorType.Critical, item.Errors["AddressString"].ErrorType));
            Assert.DoesNotContain(detector.Address.ToString(), other.GetFreeAddress());

            // The first free address is parsed from the list, so the move lands on a number that
            // no device of the space holds.
            other.Address = int.Parse(other.GetFreeAddress().First());
            devices.ForEach(item => item.Validate());
            Assert.All(devices, item => Assert.Equal(ErrorType.None, item.Errors["AddressString"].ErrorType));
            Assert.DoesNotContain(other.Address.ToString(), detector.GetFreeAddress());
        }
    }

    /// <summary>
    /// A panel's XML names a zone by its number alone, so fire and protection zones share one
    /// number space: neither zone's number list offers the other's number, and a clash typed by
    /// hand is flagged on both.
    /// </summary>
    [Fact]
    public async Task FireAndProtectionZonesOfAPanelShareOneNumberSpace()
    {
        var manager = await NewSeededConfiguration();
        var built = Build(manager);
        // The general groups come from the seed, so the one that is not general is the protection
        // zone that Build added.
        var groupRoot = manager.AllLogicalElements.Single(item => item.Group is { IsGeneralGroup: false });
        Assert.Equal((1, 2), (built.Ray.Address, groupRoot.Group!.Address));
        Assert.DoesNotContain("1", groupRoot.BuildFreeAddressList());
        Assert.DoesNotContain("2", built.RayRoot.BuildFreeAddressList());

        // The zone is set by hand onto the fire zone's number 1, after which Validate flags
        // AddressString on both zone nodes.
        groupRoot.Group.Address = 1;
        var zones = new[] { groupRoot, built.RayRoot };
        zones.ForEach(item => item.Validate());
        Assert.All(zones, item => Assert.Equal(ErrorType.Critical, item.Errors["AddressString"].ErrorType));
    }

    [Fact]
    public async Task AddedDevicesGetTheirOwnNodesUnderTheirParentsAndOnlyPanelsAreListedAsPanels()
    {
        var manager = await NewSeededConfiguration();
        var built = Build(manager);
        // A keyboard device added with no parent lands at the top level.
        var keyboard = new Device { Type = EDeviceType.D64, Name = "Keyboard 1", Address = 2, Active = true };
        manager.AddDevice(keyboard);
        // Leaving its zones, the detector keeps its own node.
        manager.RemoveDeviceInZone(built.Detector);
        manager.Save();

        var read = new RepositoryManager(Open());
        Assert.IsType<Panel>(Assert.Single(read.Panels));
        Assert.Contains(read.AllDevices, item => item.Name == "Keyboard 1");
        // Each device has its own node, the panel's and the keyboard's at the top, the others
        // under their parent's; the detector has no other.
        Assert.All(read.AllDevices, device =>
            Assert.Same(device.Parent?.LogicalElements.Single(item => item.ZoneElement == null),
                Assert.Single(device.LogicalElements, item => item.ZoneElement == null).Parent));
        // Removing the detector from its zones dropped its zone leaf, leaving only its own node.
        Assert.Single(read.AllDevices.Single(item => item.Name == "Smoke 1").LogicalElements);
    }

    [Fact]
    public async Task RemovedZoneTakesItsElementsAndLinksButNotItsDevices()
    {
        var manager = await NewSeededConfiguration();
        var built = Build(manager);
        manager.Save();

        // Removing the zone's root node takes the fire zone off the panel at once, before any
        // save.
        manager.RemoveRays(new List<LogicalElement> { built.RayRoot });
        Assert.DoesNotContain(built.RayRoot, manager.AllLogicalElements);
        Assert.Empty(built.Panel.Rays);
        manager.Save();

        var read = new RepositoryManager(Open());
        var panel = (Panel)read.Panels.Single();
        Assert.Empty(panel.Rays);
        // The detector's leaf in the zone is gone, while the detector itself is still among the
        // four devices.
        Assert.DoesNotContain(read.AllLogicalElements, item => item.Device?.Name == "Smoke 1" && item.ZoneElement != null);
        // Of the tactic's input and output, only the output, the group's root, is left.
        Assert.Single(panel.Tactics.Single().TacticElements);
        // The sounder no longer lists the zone among its exit zones.
        Assert.Empty(read.AllDevices.Single(item => item.Name == "Sounder 1").ExitsRays);
        Assert.Equal(4, read.AllDevices.Count);
        Assert.Single(panel.Groups);
    }

    [Fact]
    public async Task UnsavedChangesAreSeenAndUndoneThroughTheChangeTracker()
    {
        var manager = await NewSeededConfiguration();
        // The last context opened is the manager's, so its change tracker holds what the manager
        // does.
        var db = contexts.Last();
        Assert.False(db.ChangeTracker.HasChanges());

        var panel = new Panel { Type = EDeviceType.Panel, Name = "Panel 2", Address = 2 };
        manager.AddDevice(panel);
        // A child description from the seed is removed while the seed data is already in the file.
        var description = manager.AllDescriptions.First(item => item.Parent != null);
        manager.RemoveDescription(new List<Description> { description });
        Assert.True(db.ChangeTracker.HasChanges());
        Assert.Contains(panel, manager.Panels);
        Assert.DoesNotContain(description, manager.AllDescriptions);

        // What the Configurator does when the user drops the changes (DatabaseChangeService.ReturnChanges).
        foreach (var entry in db.ChangeTracker.Entries().ToList())
        {
            // The entries are copied with ToList first, since detaching changes the set being
            // walked. Added entries are detached, modified ones are marked unchanged, and deleted
            // ones are reloaded from the file, which brings the description back.
            switch (entry.State)
            {
                case EntityState.Added: entry.State = EntityState.Detached; break;
                case EntityState.Modified: entry.State = EntityState.Unchanged; break;
                case EntityState.Deleted: entry.Reload(); break;
            }
        }

        Assert.False(db.ChangeTracker.HasChanges());
        // Detaching the panel also takes it out of the manager's device and panel lists.
        Assert.DoesNotContain(panel, manager.AllDevices);
        Assert.DoesNotContain(panel, manager.Panels);
        Assert.Contains(description, manager.AllDescriptions);
        manager.Save();
        var read = new RepositoryManager(Open());
        // The detached panel never reached the file, and the restored description count matches
        // the stored one.
        Assert.Empty(read.AllDevices);
        Assert.Equal(manager.AllDescriptions.Count, read.AllDescriptions.Count);
    }

    /// <summary>A section as the Configurator's derive from the undo base; its grids report each cell edit.</summary>
    private sealed class Section : UndoRedoManager
    {
        /// <summary>
        /// Forwards a grid's cell edit, with its old and new value, to the undo history.
        /// </summary>
        public void OnCellValueChanged(object row, string field, object? oldValue, object? value) =>
            RecordEdit(row, field, oldValue, value);
    }

    [Fact]
    public async Task SectionUndoesAndRedoesTheEditsItsGridsReport()
    {
        var manager = await NewSeededConfiguration();
        var (_, detector, _, ray, rayRoot) = Build(manager);
        var section = new Section();

        // Each edit is made on the object first and then reported with its old and new value,
        // which Undo and Redo put back.
        rayRoot.Name = "Renamed";
        section.OnCellValueChanged(rayRoot, "Name", "Fire zone 1", "Renamed");
        ray.Address = 5;
        section.OnCellValueChanged(rayRoot, "Ray.Address", 1, 5);
        detector.PreDust = EPreDust.P80;
        section.OnCellValueChanged(detector, "PreDust", EPreDust.P90, EPreDust.P80);
        // Import and export block the recording.
        UndoRedoManager.IsBlockProcess = true;
        // IsBlockProcess is static and shared by all sections, so it is switched off right after
        // this call. This report never enters the history, and the call itself does not change the
        // detector's name.
        section.OnCellValueChanged(detector, "Name", "Smoke 1", "Imported");
        UndoRedoManager.IsBlockProcess = false;

        // Three undos empty the history, which shows the blocked report was not recorded; the
        // edits are undone newest first.
        section.Undo();
        section.Undo();
        section.Undo();
        Assert.False(section.CanUndo);
        Assert.Equal(("Fire zone 1", 1, EPreDust.P90), (rayRoot.Name, ray.Address, detector.PreDust));
        // Redo reapplies the last edit undone, which is the rename, so the address stays 1.
        section.Redo();
        Assert.Equal(("Renamed", 1), (rayRoot.Name, ray.Address));
        manager.Save();
        // The zone takes its node's name, as the export and the check read it.
        Assert.Equal("Renamed", new RepositoryManager(Open()).AllLogicalElements.Single(item => item.Ray != null).Ray!.Name);

        // ClearHistory drops the redo entries that are left as well as anything undoable.
        section.ClearHistory();
        Assert.False(section.CanUndo || section.CanRedo);
    }

    [Fact]
    public async Task GlobalFlagsRunOutAfterTheLastOneIsTaken()
    {
        var manager = await NewSeededConfiguration();
        // If MaxGlobalFlags is N, these N − 2 flag tactics take N − 2 flags.
        for (var i = 0; i < RepositoryManager.MaxGlobalFlags - 2; i++)
            manager.AddGlobalTactic(new Tactic { Name = $"System {i}", GlobalTactic = EGlobalTactic.Flag });
        // Links take no flag.
        manager.AddGlobalTactic(new Tactic { Name = "Link", GlobalTactic = EGlobalTactic.Link });
        // The link adds a global tactic but no flag, so N − 2 flags are taken and there is still
        // room.
        Assert.True(manager.CheckFlagCount());

        var panel = new Panel { Type = EDeviceType.Panel, Name = "Panel 1", Address = 1 };
        manager.AddDevice(panel);
        // A global partition takes a flag too, which brings the count to N − 1, still within the
        // limit.
        var partition = new Ray { Name = "Global partition", Address = 1, ERayType = ERayType.GlobalPartition, ParentPanel = panel };
        manager.AddRays(new List<Ray> { partition }, new List<LogicalElement> { new() { Ray = partition, Name = partition.Name } });
        Assert.True(manager.CheckFlagCount());

        manager.AddGlobalTactic(new Tactic { Name = "Last", GlobalTactic = EGlobalTactic.Flag });
        // The last flag tactic brings the count to N, and CheckFlagCount turns false.
        Assert.False(manager.CheckFlagCount());
        // The N − 2 flag tactics, the link and the last one make N global tactics; the partition
        // is a ray, not a tactic.
        Assert.Equal(RepositoryManager.MaxGlobalFlags, manager.GlobalTactics.Count);
    }
}
