/*
 * Exposes the application's view models as static properties so views can reach them without
 * constructing them. Each getter asks the App.Services container afresh on every read and caches
 * nothing. Whether two reads share an instance depends on the lifetime the type was registered
 * with. Most getters use GetRequiredService, which throws when the type is not registered. The
 * last two use GetService and yield null instead.
 */
using Microsoft.Extensions.DependencyInjection;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.ViewModels.UserControls;
using TallaRen.Vesta.Configurator.ViewModels.Windows;

namespace TallaRen.Vesta.Configurator.ViewModels;

/// <summary>
/// Holds no state of its own. Every member is a static pass-through to App.Services, so
/// App.Services must be built before any of these properties is first read.
/// </summary>
internal sealed class ViewModelLocator
{
    /// <summary>
    /// If this type is registered transient, as AddViewModels does, each read creates a new
    /// MainWindowViewModel with freshly resolved dependencies, so two bindings to this property get
    /// separate objects.
    /// </summary>
    public static MainWindowViewModel MainWindowViewModel =>
        App.Services.GetRequiredService<MainWindowViewModel>();

    public static DeviceGridTreeUserControlViewModel DeviceGridTreeUserControlViewModel =>
        App.Services.GetRequiredService<DeviceGridTreeUserControlViewModel>();
    
    
    public static FormationDescriptionUserControlViewModel FormationDescriptionUserControlViewModel =>
        App.Services.GetRequiredService<FormationDescriptionUserControlViewModel>();
    
    public static FormationFloorUserControlViewModel FormationFloorUserControlViewModel =>
        App.Services.GetRequiredService<FormationFloorUserControlViewModel>();
    
    public static FormationTextForLoadingUserControlViewModel FormationTextForLoadingUserControlViewModel =>
        App.Services.GetRequiredService<FormationTextForLoadingUserControlViewModel>();

    public static ExitsGridTreeUserControlViewModel ExitsGridTreeUserControlViewModel =>
        App.Services.GetRequiredService<ExitsGridTreeUserControlViewModel>();

    public static EntriesGridTreeUserControlViewModel EntriesGridTreeUserControlViewModel =>
        App.Services.GetRequiredService<EntriesGridTreeUserControlViewModel>();

    public static RayGridTreeUserControlViewModel RayGridTreeUserControlViewModel =>
        App.Services.GetRequiredService<RayGridTreeUserControlViewModel>();

    public static GroupTreeUserControlViewModel GroupTreeUserControlViewModel =>
        App.Services.GetRequiredService<GroupTreeUserControlViewModel>();

    public static TacticsUserControlViewModel TacticsUserControlViewModel =>
        App.Services.GetRequiredService<TacticsUserControlViewModel>();

    public static KeyboardGridUserControlViewModel KeyboardGridUserControlViewModel =>
        App.Services.GetRequiredService<KeyboardGridUserControlViewModel>();

    public static WriteConfigurationDeviceViewModel WriteConfigurationDeviceViewModel =>
        App.Services.GetRequiredService<WriteConfigurationDeviceViewModel>();

    /// <summary>
    /// The read and write progress view models each have their own getter, so a window that reads
    /// both in turn receives whatever instances the container hands out at that moment.
    /// </summary>
    public static WriteProgressViewModel WriteProgressViewModel =>
        App.Services.GetRequiredService<WriteProgressViewModel>();    

    public static ReadConfigurationDeviceViewModel ReadConfigurationDeviceViewModel =>
        App.Services.GetRequiredService<ReadConfigurationDeviceViewModel>(); 

    public static ReadProgressViewModel ReadProgressViewModel =>
        App.Services.GetRequiredService<ReadProgressViewModel>();

    public static GeneralUserControlViewModel GeneralUserControlViewModel =>
        App.Services.GetRequiredService<GeneralUserControlViewModel>();

    public static ExportConfigurationViewModel ExportConfigurationViewModel =>
        App.Services.GetRequiredService<ExportConfigurationViewModel>();
    
    public static ImportConfigurationViewModel ImportConfigurationViewModel =>
        App.Services.GetRequiredService<ImportConfigurationViewModel>();

    public static GlobalTacticsUserControlViewModel GlobalTacticsUserControlViewModel =>
        App.Services.GetRequiredService<GlobalTacticsUserControlViewModel>();
    
    public static AccessKeysGridViewModel AccessKeysGridViewModel =>
        App.Services.GetRequiredService<AccessKeysGridViewModel>();
    
    public static KeyboardViewModel KeyboardViewModel =>
        App.Services.GetRequiredService<KeyboardViewModel>();

    /// <summary>
    /// GetService returns null rather than throwing when the type is missing from the container, so
    /// the property is nullable and callers must check it before use.
    /// </summary>
    public static ReporterViewModel? ReporterViewModel =>
        App.Services.GetService<ReporterViewModel>();

    /// <summary>
    /// Nullable for the same reason as ReporterViewModel: an unregistered type yields null here
    /// rather than an exception.
    /// </summary>
    public static ScriptGridViewModel? ScriptGridViewModel =>
        App.Services.GetService<ScriptGridViewModel>();
}
