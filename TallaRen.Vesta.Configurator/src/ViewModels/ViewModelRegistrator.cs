/*
 * Registers every view model type in the dependency injection container with a transient lifetime.
 * Each resolution therefore builds a new instance whose constructor dependencies are resolved at
 * that moment.
 */
using Microsoft.Extensions.DependencyInjection;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.ViewModels.UserControls;
using TallaRen.Vesta.Configurator.ViewModels.Windows;

namespace TallaRen.Vesta.Configurator.ViewModels;

/// <summary>
/// Static extension holder, so the registrations can be chained onto the service collection where
/// the container is set up.
/// </summary>
public static class ViewModelRegistrator
{
    [NotNull]
    public static IServiceCollection AddViewModels([NotNull] this IServiceCollection services)
    {
        // AddTransient returns the same collection, which lets the calls chain and the method
        // return the caller's collection. Order does not matter because every type is distinct. A
        // type read through GetRequiredService must appear here, or that read throws.
        return services.AddTransient<ReporterViewModel>()
            .AddTransient<GetVersionViewModel>()
            .AddTransient<ScriptGridViewModel>()
            .AddTransient<KeyboardViewModel>()
            .AddTransient<AccessKeysGridViewModel>()
            .AddTransient<GlobalTacticsUserControlViewModel>()
            .AddTransient<ImportConfigurationViewModel>()
            .AddTransient<ExportConfigurationViewModel>()
            .AddTransient<GeneralUserControlViewModel>()
            .AddTransient<ReadConfigurationDeviceViewModel>()
            .AddTransient<WriteProgressViewModel>()
            .AddTransient<ReadProgressViewModel>()
            .AddTransient<WriteConfigurationDeviceViewModel>()
            .AddTransient<KeyboardGridUserControlViewModel>()
            .AddTransient<TacticsUserControlViewModel>()
            .AddTransient<GroupTreeUserControlViewModel>()
            .AddTransient<RayGridTreeUserControlViewModel>()
            .AddTransient<EntriesGridTreeUserControlViewModel>()
            .AddTransient<ExitsGridTreeUserControlViewModel>()
            .AddTransient<FormationTextForLoadingUserControlViewModel>()
            .AddTransient<FormationFloorUserControlViewModel>()
            .AddTransient<FormationDescriptionUserControlViewModel>()
            .AddTransient<DeviceGridTreeUserControlViewModel>()
            .AddTransient<MainWindowViewModel>();
    }
}
