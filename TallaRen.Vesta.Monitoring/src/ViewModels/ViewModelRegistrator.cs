/*
 * Extension that registers view models with the container; MainWindowViewModel is transient, so
 * every resolution builds a new instance.
 */
using TallaRen.Vesta.Monitoring.ViewModel;
using Microsoft.Extensions.DependencyInjection;

namespace TallaRen.Vesta.Monitoring.ViewModels
{
    public static class ViewModelRegistrator
    {
        public static IServiceCollection AddViewModels(this IServiceCollection services)
        {
            services.AddTransient<MainWindowViewModel>();

            return services;
        }
    }
}
