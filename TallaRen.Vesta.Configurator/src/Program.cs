/*
 * Serves as the process entry point and prepares settings before any WPF or host code runs. Main
 * reads appsettings.json into an Option, drops recent configurations whose files no longer exist,
 * and then takes one of two paths. With command-line arguments, the first argument becomes the
 * database connection and is recorded in the recent list, and the settings are written back.
 * Without arguments, a start-path dialog must be confirmed. Both paths then create and run App.
 * CreateHostBuilder is called later by App.Host, and it loads the same appsettings.json.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using TallaRen.Vesta.Common.Settings;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.Window;
using DevExpress.Xpf.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Configurator;

internal static class Program
{
    /// <summary>
    /// WPF windows and dispatchers need the main thread to be single-threaded apartment.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        Monitoring.Service.CheckVersion.CheckUpdates();
        // Registers code-page encodings so that App.DefaultEncoding can get code page 1251, and
        // must run before that property is read.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var settingsPath = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
        var settings = File.ReadAllText(settingsPath);
        var option = JsonConvert.DeserializeObject<Option>(settings);
        // Iterates over a ToList snapshot, so removing items from option.Configurations does not
        // invalidate the enumeration.
        option?.Configurations.ToList().ForEach(item =>
        {
            if (!File.Exists(item.FullPath))
            {
                option.Configurations.Remove(item);
            }
        });
        if (args.Length > 0)
        {
            // With exactly two arguments, the temp.db file beside the executable is copied to the
            // second argument, overwriting any file already there.
            if (args.Length == 2)
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, "temp.db"), args[1], true);
            }

            if (option is not null)
            {
                // For example, args[0] = "site.db" gives the connection string "Data
                // Source=site.db".
                option.Database.ConnectionStrings = $"Data Source={args[0]}";
                // Paths are matched by exact string equality, so the same file spelled with
                // different case or separators adds a new entry.
                var config = option.Configurations.FirstOrDefault(item => item.FullPath == args[0]);
                if (config != null)
                {
                    config.LastOpen = DateTime.Now;
                }
                else
                {
                    option.Configurations.Add(new Configuration
                        { FullPath = args[0], Name = Path.GetFileName(args[0]), LastOpen = DateTime.Now, FolderPath = Path.GetDirectoryName(args[0]) });
                }
                var newSettings = JsonConvert.SerializeObject(option, Formatting.Indented);
                // The host is built later, in App.OnStartup, from this rewritten file, so the new
                // connection string reaches its "Database" section.
                File.WriteAllText(settingsPath, newSettings);
            }

            var app = new App();
            app.InitializeComponent();
            app.Run();
        }
        else
        {
            // If the start-path dialog is not confirmed, Main returns without creating the
            // application.
            if (!Login(option))
            {
                return;
            }

            var app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }

    /// <summary>
    /// Adds appsettings.json from the executable folder as configuration, and delegates service
    /// registration to App.ConfigureServices.
    /// </summary>
    public static IHostBuilder CreateHostBuilder()
    {
        return new HostBuilder()
            .ConfigureAppConfiguration((_, config) =>
            {
                config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"));
            })
            .ConfigureServices(App.ConfigureServices);
    }

    private static bool Login(Option option)
    {
        var viewModel = new StartPathViewModel(option);
        var result = new StartPathWindow { DataContext = viewModel, WindowStartupLocation = WindowStartupLocation.CenterScreen }.ShowDialog();
        // A null DialogResult, as when the window is closed without a result, counts as false.
        return result.GetValueOrDefault();
    }
}
