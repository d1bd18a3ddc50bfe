/*
 * Entry point that runs the update check, then creates, initializes and runs the WPF App on an STA
 * thread. CreateHostBuilder supplies the host that App builds lazily; it reads appsettings.json
 * from the executable's directory and hands registration to App.ConfigureServices.
 */
using NLog;
using TallaRen.Vesta.Monitoring.Service;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using System;
using System.IO;

namespace TallaRen.Vesta.Monitoring
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            CheckVersion.CheckUpdates();
            var app = new App();
            app.InitializeComponent();
            app.Run();
        }

        public static IHostBuilder CreateHostBuilder() =>
            new HostBuilder()
               .ConfigureAppConfiguration((_, config) =>
               {
                   config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"));
               })
               .ConfigureServices(App.ConfigureServices);
    }
}
