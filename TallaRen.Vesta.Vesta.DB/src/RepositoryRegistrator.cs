using Microsoft.Extensions.DependencyInjection;
using TallaRen.Vesta.Vesta.DB.Repository;

namespace TallaRen.Vesta.Vesta.DB;

public static class RepositoryRegistrator
{
    /// <summary>Registers the repository manager on the context of the same scope.</summary>
    public static IServiceCollection AddRepositoriesInDB(this IServiceCollection services) =>
        services.AddScoped<IRepositoryManager, RepositoryManager>();
}
