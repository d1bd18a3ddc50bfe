using TallaRen.Vesta.Common.Settings;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Vesta.DB.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace TallaRen.Vesta.Configurator.Services
{
    /// <summary>
    /// Switches or copies the working database by rewriting appsettings.json and launching a new
    /// instance of the tool.
    /// </summary>
    public sealed class DatabaseChangeService : IDatabaseChangeService
    {
        #region Interface impl

        public void RestartProj(string path)
        {
            var appsettings = Path.Combine(AppContext.BaseDirectory, @"appsettings.json");

            var settingsText = File.ReadAllText(appsettings);
            var options = JsonConvert.DeserializeObject<Option>(settingsText);

            // Only the connection string changes; the rest of the settings are serialized back as
            // they were read.
            options!.Database.ConnectionStrings = @$"Data Source={path}";
            var json = JsonConvert.SerializeObject(options);

            File.WriteAllText(appsettings, json);

            var tasks = new List<Task>();
            // The new instance gets the database path as its argument. Closing the main window
            // afterwards ends this instance.
            tasks.Add(Task.Factory.StartNew(() => Process.Start(Process.GetCurrentProcess().MainModule?.FileName!, $"\"{path}\"")));

            Task.WaitAll(tasks.ToArray());

            Application.Current.MainWindow?.Close();
        }

        public void SaveInNewDb(string newPath, VestaDb db, Database oldDatabase)
        {
            var appsettings = Path.Combine(AppContext.BaseDirectory, @"appsettings.json");

            var settingsText = File.ReadAllText(appsettings);
            var options = JsonConvert.DeserializeObject<Option>(settingsText);

            var path = Option.GetConnectionStrings(oldDatabase);

            options!.Database.ConnectionStrings = $"Data Source={newPath}";

            var json = JsonConvert.SerializeObject(options);

            // Copying happens only when a current file exists and differs from the target, so
            // saving onto the same file never copies it onto itself.
            var copy = !string.IsNullOrEmpty(path) && !string.Equals(path, newPath, StringComparison.Ordinal);
            if (copy)
            {
                // The pre-save state of the old file is kept as temp.db next to the executable
                // before SaveChanges alters it. Each checkpoint moves what is saved out of the -wal
                // into the main file and empties the -wal: temp.db then holds the last saved state,
                // and the old file's -wal holds nothing to replay once the restart puts temp.db back.
                db.Database.ExecuteSqlRaw(@"PRAGMA wal_checkpoint(TRUNCATE)");
                File.Copy(path, Path.Combine(AppContext.BaseDirectory, @"temp.db"), true);
                db.SaveChanges();
                db.Database.ExecuteSqlRaw(@"PRAGMA wal_checkpoint(TRUNCATE)");

                File.Copy(path, newPath, true);
                // The -wal and -shm companions are copied too; after the checkpoint the main file
                // holds every change and the -wal is empty.
                File.Copy(path + @"-wal", newPath + @"-wal", true);
                File.Copy(path + @"-shm", newPath + @"-shm", true);
            }
            else
            {
                // Onto the same file, or with no current file, the pending changes are saved in
                // place before the restart.
                db.SaveChanges();
            }

            Application.Current.MainWindow?.Close();

            // Settings are written after the window closes. The context is then released before
            // the new instance starts with the new path, and with the old one when temp.db was
            // kept for it (onto the same file there is nothing to restore).
            File.WriteAllText(appsettings, json);

            db.Database.CloseConnection();
            db.Dispose();

            var tasks = new List<Task>();
            tasks.Add(Task.Factory.StartNew(() => Process.Start(Process.GetCurrentProcess().MainModule?.FileName!, copy ? $"\"{newPath}\" \"{path}\"" : $"\"{newPath}\"")));

            Task.WaitAll(tasks.ToArray());
        }

        /// <summary>
        /// Rolls tracked changes back: additions are dropped, edits marked unchanged, deletions
        /// reloaded from the store.
        /// </summary>
        public void ReturnChanges(List<EntityEntry> entities)
        {
            foreach (var entity in entities)
            {
                switch (entity.State)
                {
                    case EntityState.Added:
                    {
                        entity.State = EntityState.Detached;
                        break;
                    }
                    case EntityState.Modified:
                    {
                        // Marking a modified entry Unchanged also puts its original property
                        // values back.
                        entity.State = EntityState.Unchanged;
                        break;
                    }
                    case EntityState.Deleted:
                    {
                        entity.Reload();
                        break;
                    }
                    case EntityState.Detached:
                    case EntityState.Unchanged:
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
