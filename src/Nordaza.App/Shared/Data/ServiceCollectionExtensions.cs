/*
 * Registers the connection factory and an open generic SqliteManager as singletons, so each row
 * type shares one manager.
 */
namespace Nordaza.App.Shared.Data;

using Microsoft.Extensions.DependencyInjection;

internal static class ServiceCollectionExtensions
{
    public static IServiceCollection AddDataServices(
        this IServiceCollection services)
        => services.AddSingleton<ISqliteConnectionFactory, SqliteConnectionFactory>()
                   .AddSingleton(typeof(SqliteManager<>));
}
