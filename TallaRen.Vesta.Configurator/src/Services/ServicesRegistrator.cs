/*
 * Registers the configurator's service interfaces with their implementations through an extension
 * method on the dependency injection collection, returning that same collection so registrations
 * can be chained.
 */
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Service registrator class.
/// </summary>
public static class ServicesRegistrator
{
	#region Methods

	/// <summary>
	/// Adds application services.
	/// </summary>
	/// <param name="services">IServiceCollection.</param>
	/// <returns>IServiceCollection.</returns>
	[NotNull]
	public static IServiceCollection AddServices([NotNull] this IServiceCollection services)
	{
		// SearchService must stay a singleton because its methods share one search task,
		// cancellation token, mutex and Panels list, while transient services get a fresh instance
		// on each resolution.
		return services
			.AddTransient<IConfigurationService, ConfigurationService>()
			.AddTransient<IElementService, ElementService>()
			.AddSingleton<IDialogService, DialogService>()
			.AddSingleton<ISearchService, SearchService>()
			.AddTransient<IDeviceService, DeviceService>()
			.AddTransient<IBuildXMLService, BuildXMLService>()
			.AddTransient<IDatabaseChangeService, DatabaseChangeService>()
			.AddTransient<ICopyPasteDeviceService, CopyPasteDeviceService>();
	}

	#endregion
}
