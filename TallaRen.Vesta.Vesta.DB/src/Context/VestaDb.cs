/*
 * Maps the configuration entities to SQLite through EF Core. OnModelCreating sets up the trees,
 * ownership and many-to-many links, and for each link decides whether deleting the principal
 * deletes the dependant or only clears its key. OnConfiguring reads appsettings.json only when the
 * options name no provider, and it adds WalInterceptor in both cases. VestaDbDesignFactory
 * supplies its own options, so its contexts skip that lookup but still get WAL.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Newtonsoft.Json.Linq;
using TallaRen.Vesta.Common.Settings;

namespace TallaRen.Vesta.Vesta.DB.Context;

/// <summary>
/// The configuration kept in an SQLite file. Every element is keyed by its ElementGuid. The
/// connection string comes from the options (the Configurator's registration) or, when none is
/// given, from the Database section of appsettings.json; the file is used in WAL mode.
/// </summary>
public class VestaDb : DbContext
{
    public VestaDb(DbContextOptions<VestaDb> options) : base(options)
    {
    }

    /// <summary>
    /// The null! initialisers only silence nullable warnings, because DbContext assigns each DbSet
    /// property when the context is constructed.
    /// </summary>
    public DbSet<Device> Devices { get; set; } = null!;
    public DbSet<LogicalElement> LogicalElements { get; set; } = null!;
    public DbSet<Ray> Rays { get; set; } = null!;
    public DbSet<Group> Groups { get; set; } = null!;
    public DbSet<Tactic> Tactics { get; set; } = null!;
    public DbSet<TacticElement> TacticElements { get; set; } = null!;
    public DbSet<Description> Descriptions { get; set; } = null!;
    public DbSet<GeneralSetting> GeneralSettings { get; set; } = null!;
    public DbSet<Script> Scripts { get; set; } = null!;
    public DbSet<AccessKey> AccessKeys { get; set; } = null!;
    public DbSet<Keyboard> Keyboards { get; set; } = null!;
    public DbSet<Key> Keys { get; set; } = null!;
    public DbSet<Led> Leds { get; set; } = null!;
    public DbSet<Section> Sections { get; set; } = null!;
    public DbSet<PublicLed> PublicLeds { get; set; } = null!;

    /// <summary>Connection string of the Database section of an appsettings.json, or null.</summary>
    public static string? ReadConnectionString(string settingsPath)
    {
        // A missing file gives null rather than an exception, so callers can fall back to another
        // source, but malformed JSON still throws from JObject.Parse.
        if (!File.Exists(settingsPath)) return null;
        var database = JObject.Parse(File.ReadAllText(settingsPath))["Database"]?.ToObject<Database>();
        if (database == null) return null;
        var path = Option.GetConnectionStrings(database);
        // For example, if GetConnectionStrings returns vesta.db, the result is Data
        // Source=vesta.db; an empty or null path gives null, the same as having no Database
        // section.
        return string.IsNullOrEmpty(path) ? null : $"Data Source={path}";
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // IsConfigured is true when the constructor's options already name a provider, as the
        // design factory's options do. Otherwise a missing connection string makes the first use
        // of the context throw InvalidOperationException.
        if (!optionsBuilder.IsConfigured)
        {
            var connection = ReadConnectionString(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
                             ?? throw new InvalidOperationException("appsettings.json has no SQLite connection string in its Database section");
            // SplitQuery runs a query that includes several collections as one SQL statement per
            // collection instead of one joined statement; it applies only to contexts configured
            // here.
            optionsBuilder.UseSqlite(connection, options => options.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery));
        }
        // This sits outside the if, so contexts that were given ready options also switch each
        // connection to WAL.
        optionsBuilder.AddInterceptors(WalInterceptor.Instance);
    }

    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Non-nullable reference properties are not required here: the entities are filled in
        // step by step by the views, and every link is optional unless configured otherwise.
        configurationBuilder.Conventions.Remove(typeof(NonNullableReferencePropertyConvention));
        // The first removal covers plain reference properties and this one covers navigations;
        // together they keep non-nullable reference types from becoming required columns or
        // required links.
        configurationBuilder.Conventions.Remove(typeof(NonNullableNavigationConvention));
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Device>(device =>
        {
            device.HasKey(e => e.ElementGuid);
            // Parent and Children form the device tree, so deleting a device deletes its whole
            // subtree.
            device.HasOne(e => e.Parent).WithMany(e => e.Children).HasForeignKey(e => e.ParentGuid).OnDelete(DeleteBehavior.Cascade);
            // The key is named by a string, so EF uses a ParentPanelGuid property, or a shadow one
            // if Device has none. Deleting a panel deletes every device that points to it.
            device.HasOne(e => e.ParentPanel).WithMany().HasForeignKey("ParentPanelGuid").OnDelete(DeleteBehavior.Cascade);
            // Deleting a setting or a description only clears the device's link to it; the device
            // stays.
            device.HasOne(e => e.Setting).WithMany(e => e.Devices).HasForeignKey("SettingGuid").OnDelete(DeleteBehavior.SetNull);
            device.HasOne(e => e.Description).WithMany().HasForeignKey("DescriptionGuid").OnDelete(DeleteBehavior.SetNull);
            // ExitsRays and Ray.ExitsDevices are the two ends of one many-to-many link, so one row
            // in RayExitsDevices appears in both collections.
            device.HasMany(e => e.ExitsRays).WithMany(e => e.ExitsDevices).UsingEntity(j => j.ToTable("RayExitsDevices"));
        });
        // Each subtype is registered so that EF maps it as part of the Device hierarchy and
        // Devices queries return instances of it.
        modelBuilder.Entity<RootDevice>();
        modelBuilder.Entity<Panel>(panel =>
        {
            // Rays, groups and tactics hang off their panel through a ParentPanelGuid key in their
            // own table and are deleted with the panel.
            panel.HasMany(e => e.PanelRays).WithOne(e => e.ParentPanel).HasForeignKey("ParentPanelGuid").OnDelete(DeleteBehavior.Cascade);
            panel.HasMany(e => e.Groups).WithOne(e => e.ParentPanel).HasForeignKey("ParentPanelGuid").OnDelete(DeleteBehavior.Cascade);
            panel.HasMany(e => e.Tactics).WithOne(e => e.ParentPanel).HasForeignKey("ParentPanelGuid").OnDelete(DeleteBehavior.Cascade);
            // This is one-to-one with the key on Script, so deleting the panel leaves the script
            // in place with a null PanelGuid.
            panel.HasOne(e => e.Script).WithOne(e => e.Panel).HasForeignKey<Script>("PanelGuid").OnDelete(DeleteBehavior.SetNull);
            // WithMany() with no argument makes the link one-way: a device does not list the
            // panels that show its messages.
            panel.HasMany(e => e.ShowMsgDevices).WithMany().UsingEntity(JoinName("PanelShowMsgDevices"));
            panel.HasMany(e => e.AccessKeys).WithMany(e => e.Panels).UsingEntity(j => j.ToTable("AccessKeyPanels"));
        });
        modelBuilder.Entity<Modbus>().HasMany(e => e.ModbusLogicalElements).WithMany().UsingEntity(JoinName("ModbusLogicalElements"));
        modelBuilder.Entity<EntryDevice>();
        modelBuilder.Entity<ExitDevice>();
        modelBuilder.Entity<IPTDevice>();
        modelBuilder.Entity<IPDDevice>();
        modelBuilder.Entity<IPDLDevice>();
        modelBuilder.Entity<IPFDevice>();
        modelBuilder.Entity<NitaDetector>();
        modelBuilder.Entity<AMKDevice>();
        modelBuilder.Entity<SirenDevice>();

        modelBuilder.Entity<LogicalElement>(element =>
        {
            element.HasKey(e => e.ElementGuid);
            element.HasOne(e => e.Parent).WithMany(e => e.Children).HasForeignKey(e => e.ParentGuid).OnDelete(DeleteBehavior.Cascade);
            // Deleting a device deletes its logical elements, and through the TacticElement
            // mapping below also the tactic elements that use them.
            element.HasOne(e => e.Device).WithMany(e => e.LogicalElements).HasForeignKey("DeviceGuid").OnDelete(DeleteBehavior.Cascade);
            // A ray and a group each own at most one logical element, with the key on
            // LogicalElement, and deleting the ray or group deletes that element.
            element.HasOne(e => e.Ray).WithOne(e => e.LogicalElement).HasForeignKey<LogicalElement>("RayGuid").OnDelete(DeleteBehavior.Cascade);
            element.HasOne(e => e.Group).WithOne(e => e.LogicalElement).HasForeignKey<LogicalElement>("GroupGuid").OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<Ray>().HasKey(e => e.ElementGuid);

        modelBuilder.Entity<Group>(group =>
        {
            group.HasKey(e => e.ElementGuid);
            // These are self links: putting group B in A's AdditionalGroups adds one row to
            // GroupAdditionalGroups and lists A in B's ParentAdditionalGroups. Reserve groups work
            // the same way in their own table.
            group.HasMany(e => e.AdditionalGroups).WithMany(e => e.ParentAdditionalGroups).UsingEntity(JoinName("GroupAdditionalGroups"));
            group.HasMany(e => e.ReservGroups).WithMany(e => e.ParentReservGroups).UsingEntity(JoinName("GroupReservGroups"));
        });

        modelBuilder.Entity<Tactic>().HasKey(e => e.ElementGuid);
        modelBuilder.Entity<TacticElement>(element =>
        {
            element.HasKey(e => e.ElementGuid);
            // A tactic element is deleted when either its tactic or its logical element is
            // deleted, so no tactic keeps a row that points at a removed element.
            element.HasOne(e => e.Tactic).WithMany(e => e.TacticElements).HasForeignKey("TacticGuid").OnDelete(DeleteBehavior.Cascade);
            element.HasOne(e => e.LogicalElement).WithMany(e => e.TacticElements).HasForeignKey("LogicalElementGuid").OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<Description>(description =>
        {
            description.HasKey(e => e.ElementGuid);
            // Descriptions form a tree; deleting one deletes its children and, through the SetNull
            // on Device, clears it from the devices that used it.
            description.HasOne(e => e.Parent).WithMany(e => e.Children).HasForeignKey(e => e.ParentGuid).OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<GeneralSetting>().HasKey(e => e.ElementGuid);
        modelBuilder.Entity<Script>().HasKey(e => e.ElementGuid);

        modelBuilder.Entity<AccessKey>(key =>
        {
            key.HasKey(e => e.ElementGuid);
            key.HasMany(e => e.Keys).WithMany(e => e.AccessKeys).UsingEntity(j => j.ToTable("AccessKeyKeys"));
            key.HasMany(e => e.Keyboards).WithMany(e => e.AccessKeys).UsingEntity(j => j.ToTable("AccessKeyKeyboards"));
            key.HasMany(e => e.DeviceLogicalElements).WithMany().UsingEntity(JoinName("AccessKeyDeviceLogicalElements"));
            key.HasMany(e => e.ZoneLogicalElements).WithMany().UsingEntity(JoinName("AccessKeyZoneLogicalElements"));
        });

        modelBuilder.Entity<Keyboard>(keyboard =>
        {
            keyboard.HasKey(e => e.ElementGuid);
            // The key is Keyboard.DeviceGuid, so deleting the device deletes its keyboard, which
            // in turn deletes the keyboard's keys, LEDs, sections and public LEDs.
            keyboard.HasOne(e => e.Device).WithOne(e => e.Keyboard).HasForeignKey<Keyboard>(e => e.DeviceGuid).OnDelete(DeleteBehavior.Cascade);
            keyboard.HasMany(e => e.Keys).WithOne(e => e.Keyboard).HasForeignKey("KeyboardGuid").OnDelete(DeleteBehavior.Cascade);
            keyboard.HasMany(e => e.Leds).WithOne(e => e.Keyboard).HasForeignKey("KeyboardGuid").OnDelete(DeleteBehavior.Cascade);
            keyboard.HasMany(e => e.Sections).WithOne(e => e.Keyboard).HasForeignKey("KeyboardGuid").OnDelete(DeleteBehavior.Cascade);
            keyboard.HasMany(e => e.PublicLeds).WithOne(e => e.Keyboard).HasForeignKey("KeyboardGuid").OnDelete(DeleteBehavior.Cascade);
        });
        modelBuilder.Entity<Key>(key =>
        {
            key.HasKey(e => e.ElementGuid);
            // Keys and LEDs link to device and zone logical elements one-way, with each list in
            // its own join table.
            key.HasMany(e => e.DeviceLogicalElements).WithMany().UsingEntity(JoinName("KeyDeviceLogicalElements"));
            key.HasMany(e => e.ZoneLogicalElements).WithMany().UsingEntity(JoinName("KeyZoneLogicalElements"));
        });
        modelBuilder.Entity<Led>(led =>
        {
            led.HasKey(e => e.ElementGuid);
            led.HasMany(e => e.DeviceLogicalElements).WithMany().UsingEntity(JoinName("LedDeviceLogicalElements"));
            led.HasMany(e => e.ZoneLogicalElements).WithMany().UsingEntity(JoinName("LedZoneLogicalElements"));
        });
        modelBuilder.Entity<Section>(section =>
        {
            section.HasKey(e => e.ElementGuid);
            // Deleting the zone only clears Section.Zone; the section itself stays.
            section.HasOne(e => e.Zone).WithMany().HasForeignKey("ZoneGuid").OnDelete(DeleteBehavior.SetNull);
            section.HasMany(e => e.FireZones).WithMany().UsingEntity(JoinName("SectionFireZones"));
            section.HasMany(e => e.DoorDevices).WithMany().UsingEntity(JoinName("SectionDoorDevices"));
            section.HasMany(e => e.LeakageDevices).WithMany().UsingEntity(JoinName("SectionLeakageDevices"));
            section.HasMany(e => e.DoneOkDevices).WithMany().UsingEntity(JoinName("SectionDoneOkDevices"));
        });
        modelBuilder.Entity<PublicLed>(led =>
        {
            led.HasKey(e => e.ElementGuid);
            led.HasMany(e => e.Devices).WithMany().UsingEntity(JoinName("PublicLedDevices"));
        });
    }

    /// <summary>A join table of its own name (two links between the same kinds would otherwise share one).</summary>
    private static Action<EntityTypeBuilder> JoinName(string name) => join => join.ToTable(name);

    /// <summary>Switches every opened connection to WAL journaling (the file keeps it; "save as" copies the -wal and -shm files).</summary>
    private sealed class WalInterceptor : DbConnectionInterceptor
    {
        public static readonly WalInterceptor Instance = new();

        /// <summary>
        /// This runs each time EF opens the connection, not only the first time, so every
        /// connection is in WAL mode before EF sends its own commands.
        /// </summary>
        public override void ConnectionOpened(DbConnection connection, ConnectionEndEventData eventData) => SetWal(connection);

        public override Task ConnectionOpenedAsync(DbConnection connection, ConnectionEndEventData eventData, CancellationToken cancellationToken = default)
        {
            SetWal(connection);
            return Task.CompletedTask;
        }

        private static void SetWal(DbConnection connection)
        {
            using var command = connection.CreateCommand();
            command.CommandText = "PRAGMA journal_mode=WAL;";
            command.ExecuteNonQuery();
        }
    }
}

/// <summary>Lets the EF tools build the context outside the Configurator (connection from appsettings.json, else a scratch file).</summary>
public sealed class VestaDbDesignFactory : IDesignTimeDbContextFactory<VestaDb>
{
    public VestaDb CreateDbContext(string[] args)
    {
        // The file is read from the current directory rather than the build folder, and args are
        // ignored; with no connection string, design.db is opened relative to that directory.
        var connection = VestaDb.ReadConnectionString(Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json")) ?? "Data Source=design.db";
        // These options name the provider, so OnConfiguring skips its own lookup and the
        // split-query setting but still adds the WAL interceptor.
        return new VestaDb(new DbContextOptionsBuilder<VestaDb>().UseSqlite(connection).Options);
    }
}
