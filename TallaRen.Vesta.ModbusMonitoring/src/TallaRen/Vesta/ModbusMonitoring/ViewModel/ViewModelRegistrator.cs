/*
 * Registers MainViewModel as transient, so every resolution creates a new instance.
 * App.ConfigureServices calls this after AddServices.
 */
using Microsoft.Extensions.DependencyInjection;

namespace TallaRen.Vesta.ModbusMonitoring.ViewModel;

public static class ViewModelRegistrator
{
    public static IServiceCollection AddViewModels(this IServiceCollection services) => services.AddTransient<MainViewModel>();
}
