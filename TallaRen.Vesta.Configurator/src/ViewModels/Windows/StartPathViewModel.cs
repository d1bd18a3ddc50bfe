/*
 * Lets the user pick a configuration file through a save or an open dialog, then records it in the
 * shared Option settings and saves them. A chosen file first goes to FPath, which points the
 * database connection string at it. The code then reuses the entry in Option.Configurations with
 * the same full path, or adds a new one. Assigning that entry to Configuration sets the connection
 * string again from its FullPath, stamps LastOpen and writes the whole Option as indented JSON to
 * appsettings.json.
 */
using System.Windows.Input;
using System.IO;
using TallaRen.Vesta.Common.Settings;
using DevExpress.Mvvm;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class StartPathViewModel : ViewModelBase
{
    public StartPathViewModel(Option option)
    {
        Option = option;
    }

    public Option Option { get; set; }
    private string path;

    public string FPath
    {
        get => this.path;
        set
        {
            // SetProperty returns true only when the value actually changed, so setting the same
            // path again leaves the connection string alone.
            if (SetProperty(ref this.path, value))
            {
                Option.Database.ConnectionStrings = "Data Source=" + value;
            }
        }
    }

    private Configuration configuration;

    public Configuration Configuration
    {
        get => this.configuration;
        set
        {
            // Assigning the instance that is already current returns here, so nothing is saved.
            // OnCreate and OnOpen then have only changed LastOpen in memory.
            if (!SetProperty(ref this.configuration, value))
                return;

            Option.Database.ConnectionStrings = "Data Source=" + this.Configuration.FullPath;
            this.Configuration.LastOpen = DateTime.Now;

            // The settings file sits in the application's base directory and is overwritten in
            // full with the serialized Option.
            var path = Path.Combine(AppContext.BaseDirectory, "appsettings.json");

            // serialize JSON to a string and then write string to a file
            var wrSettings = JsonConvert.SerializeObject(Option, Formatting.Indented);
            File.WriteAllText(path, wrSettings);
        }
    }

    /// <summary>
    /// Each read of the property builds a new DelegateCommand.
    /// </summary>
    public ICommand CreteNewCommand => new DelegateCommand(OnCreate);

    public ICommand OpenCommand => new DelegateCommand(OnOpen);

    private void OnCreate()
    {
        var sfd = new SaveFileDialog { Filter = "Файл конфигурации Melradex Vesta(*.svc)|*.svc|All files(*.*)|*.*", CheckFileExists = false };

        // ShowDialog returns a nullable bool, and only an explicit false (the user cancelled)
        // stops here.
        if (sfd.ShowDialog() == false)
            return;

        // An existing file of that name is deleted, so the new configuration starts with no file
        // on disk.
        if (File.Exists(sfd.FileName))
            File.Delete(sfd.FileName);

        this.FPath = sfd.FileName;

        // Entries are matched by exact, case-sensitive string equality of the full path.
        var last = Option.Configurations.FirstOrDefault(item => item.FullPath == sfd.FileName);

        if (last is not null)
        {
            last.LastOpen = DateTime.Now;
            this.Configuration = last;
            return;
        }

        last = new Configuration
        {
            FullPath = sfd.FileName,
            Name = Path.GetFileName(sfd.FileName),
            LastOpen = DateTime.Now,
            FolderPath = Path.GetDirectoryName(sfd.FileName)
        };

        Option.Configurations.Add(last);
        this.Configuration = last;
    }

    private void OnOpen()
    {
        // CheckFileExists is false, so a name that does not exist yet is accepted and handled like
        // an existing one.
        var opf = new OpenFileDialog { Filter = "Файл конфигурации Melradex Vesta(*.svc)|*.svc|All files(*.*)|*.*", CheckFileExists = false };

        if (opf.ShowDialog() == false)
            return;

        this.FPath = opf.FileName;

        var last = Option.Configurations.FirstOrDefault(item => item.FullPath == opf.FileName);

        if (last is not null)
        {
            last.LastOpen = DateTime.Now;
            this.Configuration = last;
            return;
        }

        last = new Configuration
        {
            FullPath = opf.FileName,
            Name = Path.GetFileName(opf.FileName),
            LastOpen = DateTime.Now,
            FolderPath = Path.GetDirectoryName(opf.FileName)
        };

        Option.Configurations.Add(last);
        this.Configuration = last;
    }
}
