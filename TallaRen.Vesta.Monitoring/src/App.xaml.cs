/*
 * Sets up the WPF application: the global error log, the startup splash screen and a lazily built
 * generic host that supplies services. The constructor registers code-page encodings, hooks
 * dispatcher exceptions and shows the splash. The first read of Host builds the host from
 * Program.CreateHostBuilder. OnStartup starts that host and OnExit stops and disposes it. Program
 * passes ConfigureServices to the host builder, so every registration goes through AddServices and
 * AddViewModels. Services gives windows such as MainWindow access to the resulting provider.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Monitoring.Service;
using TallaRen.Vesta.Monitoring.View;
using TallaRen.Vesta.Monitoring.Views.Window.FluentSplashScreen;
using TallaRen.Vesta.Monitoring.ViewModels;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;


namespace TallaRen.Vesta.Monitoring
{
    public sealed partial class App
    {
        static IHost _host;
        public App()
        {
            // Lets Encoding.GetEncoding resolve legacy code-page encodings, which .NET Core does
            // not include by default; it has to run before any such lookup.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);


            // Only exceptions raised on the UI dispatcher reach this handler; Handled is left
            // unchanged, so WPF's default handling still follows the logging.
            Dispatcher.UnhandledException += OnUnhandledException;

            var splashScreenOptions = new DXSplashScreenViewModel
            {
                Title = ResManager.Poller,
                Logo = new Uri("../../../Resources/LogoVesta.svg", UriKind.Relative),
                Copyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute), false)).Copyright,
            };

            // The splash window's acrylic tint is green with alpha 40 of 255, so it stays mostly
            // transparent.
            SplashScreenManager.Create(() => new StartSplashScreen()
            {
                AcrylicColor = Color.FromArgb(40, 0, 180, 0)
            }, splashScreenOptions).ShowOnStartup(true);
        }

        private static Window ActiveWindow => Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
        private static Window FocusedWindow => Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsFocused);
        /// <summary>
        /// Prefers the window with keyboard focus and falls back to the active one; it is null when
        /// neither exists.
        /// </summary>
        public static Window CurrentWindow => FocusedWindow ?? ActiveWindow;

        /// <summary>
        /// Built on first access and cached in _host, so OnStartup, OnExit and Services all share
        /// one instance.
        /// </summary>
        public static IHost Host => _host ??= Program.CreateHostBuilder().Build();

        public static IServiceProvider Services => Host.Services;

        /// <summary>
        /// Looked up on every access rather than cached.
        /// </summary>
        public static Logger Logger => LogManager.GetCurrentClassLogger();

        private static void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Error(e.Exception.Message);
            Logger.Error(e.Exception.StackTrace);
        }

        protected override async void OnStartup(StartupEventArgs e)
        {
            // Reading Host first builds the container before base.OnStartup raises Startup, so
            // services are ready to resolve there.
            var host = Host;
            base.OnStartup(e);
            await host.StartAsync();
        }

        protected override async void OnExit(ExitEventArgs e)
        {
            // The using declaration disposes the host when the method ends, after StopAsync has
            // completed.
            using var host = Host;

            base.OnExit(e);

            await host.StopAsync();
        }

        public static void ConfigureServices(HostBuilderContext host, IServiceCollection services)
        {
            services
               .AddServices(host.Configuration)
               .AddViewModels();
        }
    }
}
