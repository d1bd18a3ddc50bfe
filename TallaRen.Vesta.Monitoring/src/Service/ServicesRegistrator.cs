using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.VestaSdk;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;


namespace TallaRen.Vesta.Monitoring.Service
{
    /// <summary>
    /// Registers the services of the monitoring programs. GridUpdateService and TreeViewService are
    /// attached by the views (Interaction.Behaviors) and reached by their view models through
    /// GetService.
    /// </summary>
    public static class ServicesRegistrator
    {
        public static IServiceCollection AddServices(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddSingleton<IDialogService, DialogService>();
            services.AddSingleton<ILogger>(_ => new NLogLogger(NLog.LogManager.GetLogger("VestaSdk")));
            services.AddSingleton<IPanelSdk, PanelSdk>();

            return services;
        }
    }
}
