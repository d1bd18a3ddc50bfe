/*
 * Starts the WPF application around a generic host. The constructor hooks dispatcher exception
 * logging and shows a splash screen. The host is built lazily on the first read of Host. OnStartup
 * starts the host, and OnExit stops and disposes it. ConfigureServices registers the shared
 * services and view models that Services later resolves.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

using TallaRen.Vesta.Common;
using TallaRen.Vesta.ModbusMonitoring.Properties;
using TallaRen.Vesta.ModbusMonitoring.ViewModel;
using TallaRen.Vesta.Monitoring;
using TallaRen.Vesta.Monitoring.Service;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using NLog;

namespace ModbusMonitoring;
/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App
{
    /// <summary>
    /// Shared cache for the built host; it stays null until Host is first read.
    /// </summary>
    private static IHost? _host;

    public App()
    {
        // Catches exceptions thrown on the UI thread so they are written to the log.
        Dispatcher.UnhandledException += OnUnhandledException;

        var appIcon = new Uri("../../../Resources/LogoCaldabex.svg", UriKind.Relative);
        var splashScreen = new DXSplashScreenViewModel
                           {
                               Title = ResManager.PollerModbus,
                               Logo = appIcon,
                               Copyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute), false)).Copyright
                           };
        SplashScreenManager.Create(() => new TallaRen.Vesta.Monitoring.Views.Window.FluentSplashScreen.StartSplashScreen { AcrylicColor = Color.FromArgb(40, 0, 180, 0) }, splashScreen)
                           .ShowOnStartup();
    }

    /// <summary>
    /// Builds the host from Program.CreateHostBuilder on first access and caches it, so every later
    /// call gets the same instance.
    /// </summary>
    public static IHost Host => _host ??= TallaRen.Vesta.ModbusMonitoring.Program.CreateHostBuilder().Build();

    public static IServiceProvider Services => Host.Services;

    public static Logger Logger => LogManager.GetCurrentClassLogger();

    private static void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        // Only logs the message and stack trace; e.Handled is left unset, so WPF's default
        // handling of the exception still applies.
        Logger.Error(e.Exception.Message);
        Logger.Error(e.Exception.StackTrace);
    }

    protected override async void OnStartup(StartupEventArgs e)
    {
        // Reading Host first forces the host to be built before base startup runs.
        var host = Host;
        base.OnStartup(e);
        await host.StartAsync();
    }

    protected override async void OnExit(ExitEventArgs e)
    {
        var host = Host;
        try
        {
            base.OnExit(e);
            await host.StopAsync();
        }
        finally
        {
            // Disposal sits in finally so the host is released even if StopAsync throws.
            host.Dispose();
        }
    }

    /// <summary>
    /// Registers the services bound to the host configuration first, then the view models.
    /// </summary>
    [SuppressMessage("Maintainability", "CA1506: Avoid excessive class coupling", Justification = "<Pending>")]
    public static void ConfigureServices(HostBuilderContext host, IServiceCollection services) => services
                                                                                                  .AddServices(host.Configuration)
                                                                                                  .AddViewModels();
}
