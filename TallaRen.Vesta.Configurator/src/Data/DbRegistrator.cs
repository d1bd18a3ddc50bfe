/*
 * Registers VestaDb on SQLite with the connection string read from the ConnectionStrings key,
 * DbInitializer as transient, and then the repositories, returning the collection for chaining.
 */
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace TallaRen.Vesta.Configurator.Data;

public static class DbRegistrator
{
    public static IServiceCollection AddDatabase([NotNull] this IServiceCollection services, IConfiguration configuration)
    {
        return RepositoryRegistrator.AddRepositoriesInDB(services.AddDbContext<VestaDb>(opt =>
            {
                // Split queries load each included collection with its own SQL statement.
                opt.UseSqlite(configuration["ConnectionStrings"], options => options.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery));
            }).AddTransient<DbInitializer>()
        );
    }
}
