/*
 * Exposes MainViewModel for binding. Because the registration is transient, each read resolves a
 * new instance from App.Services.
 */
using Microsoft.Extensions.DependencyInjection;

using ModbusMonitoring;

namespace TallaRen.Vesta.ModbusMonitoring.ViewModel;

internal sealed class ViewModelLocator
{
    public static MainViewModel MainViewModel => App.Services.GetRequiredService<MainViewModel>();
}
