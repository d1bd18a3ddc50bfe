/*
 * Contract to restart a project from a path, to save a VestaDb to a new path together with the old
 * Database settings, and to revert EF Core EntityEntry changes.
 */
using TallaRen.Vesta.Common.Settings;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Context;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Collections.Generic;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IDatabaseChangeService
    {
        void RestartProj(string path);
        void SaveInNewDb(string newPath, VestaDb db, Database oldDatabase);
        void ReturnChanges(List<EntityEntry> entities);
    }
}
