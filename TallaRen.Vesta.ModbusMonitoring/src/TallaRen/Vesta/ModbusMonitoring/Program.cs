/*
 * Checks for updates, then creates, initializes and runs the App; CreateHostBuilder separately
 * exposes a host whose services come from App.ConfigureServices.
 */
using TallaRen.Vesta.Monitoring.Service;
using ModbusMonitoring;
using System;

namespace TallaRen.Vesta.ModbusMonitoring
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CheckVersion.CheckUpdates();

            // The global:: prefix is needed because, inside this namespace, ModbusMonitoring would
            // resolve to TallaRen.Vesta.ModbusMonitoring.
            global::ModbusMonitoring.App app = new global::ModbusMonitoring.App();
            app.InitializeComponent();
            app.Run();
        }

        public static Microsoft.Extensions.Hosting.IHostBuilder CreateHostBuilder() =>
            new Microsoft.Extensions.Hosting.HostBuilder().ConfigureServices(global::ModbusMonitoring.App.ConfigureServices);
    }
}
