/*
 * Hosts the WPF application and wires it to a generic host that is created once and kept in a
 * static field. The constructor first hooks the dispatcher's unhandled-exception handler, then
 * registers a splash screen. The host is built lazily from Program.CreateHostBuilder the first
 * time Host or Services is read, which also runs ConfigureServices. On startup a scoped
 * DbInitializer prepares the database before the base startup and the host start. On exit the host
 * is stopped and disposed. Dispatcher exceptions are logged and shown in a modal report window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Settings;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Data;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.ViewModels;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Configurator.Views.Window.FluentSplashScreen;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using NLog;

namespace TallaRen.Vesta.Configurator;

/// <summary>
/// Логика взаимодействия для App.xaml
/// </summary>
public sealed partial class App : Application
{
    /// <summary>
    /// Null until Host is first read, then shared by every caller for the rest of the process.
    /// </summary>
    private static IHost? _host;

    /// <summary>
    /// Конструктор
    /// </summary>
    public App()
    {
        // Subscribed before the splash screen is set up, so exceptions raised on the UI dispatcher
        // during startup also reach the handler.
        Dispatcher.UnhandledException += OnUnhandledException;
        var viewModel = new DXSplashScreenViewModel
        {
            Title = ResManager.Configurator,
            Logo = new Uri("../../../Resources/LogoVesta.svg", UriKind.Relative),
            Copyright =
                ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(),
                    typeof(AssemblyCopyrightAttribute), false)).Copyright
        };

        // The acrylic colour is ARGB with alpha 40 out of 255, which gives a mostly transparent
        // green tint over the splash.
        SplashScreenManager.Create(() => new StartSplashScreen { AcrylicColor = Color.FromArgb(40, 0, 180, 0) },
            viewModel).ShowOnStartup(true);
    }

    /// <summary>
    /// Реализация логгера событий
    /// </summary>
    public static Logger? Logger => LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Получить активное окна 
    /// </summary>
    [CanBeNull]
    private static Window? ActiveWindow => Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);

    /// <summary>
    /// Получить окно с фокусом ввода
    /// </summary>
    [CanBeNull]
    private static Window? FocusedWindow => Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsFocused);

    /// <summary>
    /// Получить текущее окно
    /// </summary>
    [CanBeNull]
    public static Window? CurrentWindow => FocusedWindow ?? ActiveWindow;

    /// <summary>
    /// Хост приложения
    /// </summary>
    public static IHost Host => _host ??= Program.CreateHostBuilder().Build();

    /// <summary>
    /// Реализация локаторов по сервисам
    /// </summary>
    public static IServiceProvider Services => Host.Services;

    /// <summary>
    /// Кодировка для файловых операций
    /// </summary>
    [NotNull]
    public static Encoding DefaultEncoding => Encoding.GetEncoding(1251);

    /// <summary>
    /// Реализация конфигурации сервисов
    /// </summary>
    public static void ConfigureServices([NotNull] HostBuilderContext host, [NotNull] IServiceCollection services)
    {
        // Регистрация базы
        services
            .AddDatabase(host.Configuration.GetSection("Database"))
            // Регистрация VM
            .AddViewModels()
            // Регистрация сервисов
            .AddServices()
            .Configure<Database>(host.Configuration.GetSection("Database"));
    }

    /// <summary>
    /// Реализация действии при старте приложения
    /// </summary>
    protected override async void OnStartup(StartupEventArgs e)
    {
        // Reading Host here forces the host to be built, and its services registered, before a
        // scope is requested.
        var host = Host;
        // The initializer is resolved inside a scope, so any scoped dependencies it uses are
        // disposed once initialization finishes.
        using (var scope = Services.CreateScope())
        {
            // OnStartup is async void, so WPF regains control at this await, and base.OnStartup
            // (which raises Startup) runs only after the database is initialized.
            await scope.ServiceProvider.GetRequiredService<DbInitializer>().InitializeAsync();
        }
        // Raises the Startup event only after the database work above has completed.
        base.OnStartup(e);
        // The host and its hosted services are started last, after the base startup has run.
        await host.StartAsync();
    }

    /// <summary>
    /// Действия при выходе из приложения
    /// </summary>
    protected override async void OnExit(ExitEventArgs e)
    {
        // If the host was never created, reading Host here builds one just so it can be stopped
        // and disposed.
        var host = Host;
        try
        {
            base.OnExit(e);
            // Stopping is awaited, and the finally block disposes the host even if StopAsync
            // throws.
            await host.StopAsync();
        }
        finally
        {
            host.Dispose();
        }
    }

    /// <summary>
    /// Writes the exception and its first inner exception to the log, then blocks on the report
    /// dialog.
    /// </summary>
    private static void OnUnhandledException(object sender, [NotNull] DispatcherUnhandledExceptionEventArgs e)
    {
        // Logger calls GetCurrentClassLogger on every access instead of caching the logger.
        Logger!.Error(e.Exception.Message + Environment.NewLine + e.Exception.StackTrace);
        // Only one level of inner exception is logged; deeper inner exceptions are not written.
        if (e.Exception.InnerException is not null)
        {
            Logger!.Error(e.Exception.InnerException.Message + Environment.NewLine +
                          e.Exception.InnerException.StackTrace);
        }

        new ReporterWindow { DataContext = ViewModelLocator.ReporterViewModel, WindowStartupLocation = WindowStartupLocation.CenterScreen }.ShowDialog();
    }
}
