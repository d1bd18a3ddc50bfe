/*
 * Applies pending EF Core migrations and seeds the database: default descriptions and general
 * settings from embedded JSON resources when their tables are empty, and four general groups with
 * their logical elements when no general group exists. Each seed step checks only its own data, so
 * a partly seeded database gets just the missing parts on the next run.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Context;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using System.Text;
using TallaRen.Vesta.Configurator.Properties;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Configurator.Data;

public sealed class DbInitializer
{
    private readonly VestaDb db;
    private readonly ILogger<DbInitializer> logger;

    public DbInitializer(VestaDb db, ILogger<DbInitializer> logger)
    {
        this.db = db;
        this.logger = logger;
    }

    #region Initialize entities
    public async Task InitializeAsync()
    {
        // Migration runs first so the tables queried below exist.
        await db.Database.MigrateAsync();
        if (!await db.Descriptions.AnyAsync())
            await InitializeDescriptionsAsync();

        if (!await db.GeneralSettings.AnyAsync())
            await InitializeGeneralSettingAsync();

        // Only groups flagged as general count; user-created groups don't suppress this seeding.
        if(!await db.Groups.AnyAsync(item => item.IsGeneralGroup == true))
            await InitGeneralZone();
    }
    #endregion

    #region Recreate DB
    /// <summary>
    /// Drops the entire database; the next InitializeAsync recreates it through migrations.
    /// </summary>
    public async Task DeleteAsync()
    {
        await db.Database.EnsureDeletedAsync();
    }
    #endregion

    #region InitMethods

    /// <summary>
    /// Initialize descriptions
    /// </summary>
    private async Task InitializeDescriptionsAsync()
    {
        // The resource bytes are decoded as text and parsed; a null result, such as JSON null,
        // leaves descriptions unseeded.
        if(!(JsonConvert.DeserializeObject<List<Description>>(Encoding.Default.GetString(Resource.DefaultDescriptions)) is { } descriptions))
            return;

        descriptions.ForEach(async item =>
        {
            // Every description and its direct children get fresh GUIDs, so each seeded database
            // has its own identifiers.
            item.ElementGuid = Guid.NewGuid();
            item.Children.ForEach(it => it.ElementGuid= Guid.NewGuid());

            await db.Descriptions.AddAsync(item);
        });
        await db.SaveChangesAsync();
    }

    private async Task InitializeGeneralSettingAsync()
    {
        if (!(JsonConvert.DeserializeObject<List<GeneralSetting>>(Encoding.Default.GetString(Resource.GeneralSettings)) is { } generalSettings))
            return;

        generalSettings.ForEach(async item =>
        {
            item.ElementGuid = Guid.NewGuid();
            
            await db.GeneralSettings.AddAsync(item);
        });
        await db.GeneralSettings.AddRangeAsync(generalSettings);
        await db.SaveChangesAsync();
    }

    private async Task InitGeneralZone()
    {
        // The four groups are only tracked here; the single SaveChangesAsync below writes them and
        // their logical elements together.
        await AddGeneralGroup(ResManager.GeneralGroupStart, EGeneralGroupType.Start);
        await AddGeneralGroup(ResManager.GeneralGroupStartOrFire, EGeneralGroupType.StartOrFire);
        await AddGeneralGroup(ResManager.GeneralGroupFire, EGeneralGroupType.Fire);
        await AddGeneralGroup(ResManager.GeneralGroupFailure, EGeneralGroupType.Failure);
        await db.SaveChangesAsync();
    }

    /// <summary>
    /// Adds without saving, so the caller must save. Each group gets a logical element named after
    /// it with an Exit-devices child, and the Failure group also gets an Entry-devices child.
    /// </summary>
    private async Task AddGeneralGroup(string name, EGeneralGroupType type)
    {
        var group = new Group {Name = name, IsGeneralGroup = true, GeneralGroupType = type, ElementGuid = Guid.NewGuid()};
        await db.Groups.AddAsync(group);
        var groupLogic = new LogicalElement {Group = group, Name = group.Name, ElementGuid = Guid.NewGuid(),};
        await db.LogicalElements.AddAsync(groupLogic);

        if (type == EGeneralGroupType.Failure)
            await db.LogicalElements.AddAsync(new LogicalElement { Name = ResManager.EntryDevices, GroupDevice = EGroupDevice.Entry, Parent = groupLogic, ElementGuid = Guid.NewGuid() });

        await db.LogicalElements.AddAsync(new LogicalElement { Name = ResManager.ExitDevices, GroupDevice = EGroupDevice.Exit, Parent = groupLogic, ElementGuid = Guid.NewGuid() });
    }

    #endregion
}
