/*
 * Registers shared services. DialogState is registered as an open generic, so any DialogState<T>
 * resolves once per scope.
 */
using Nordaza.App.Shared.State;
using Microsoft.Extensions.DependencyInjection;

namespace Nordaza.App.Shared;
internal static class ServiceCollectionExtensions
{

    public static IServiceCollection AddSharedServices(this IServiceCollection services)
    {
        return services
            .AddScoped(typeof(DialogState<>));
    }
}
