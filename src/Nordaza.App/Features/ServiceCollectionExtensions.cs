/*
 * Registers each feature's state classes with dependency injection, one extension method per
 * feature. Each method returns the collection, so the calls can be chained at startup. Search,
 * reader and lexicon state are singletons, so every component that injects them shares one
 * instance for the life of the app. Settings state is transient.
 */
using Nordaza.App.Features.Lexicon.State;
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Features.Search.State;
using Nordaza.App.Features.Settings.State;
using Microsoft.Extensions.DependencyInjection;

namespace Nordaza.App.Features;

internal static class ServiceCollectionExtensions
{
    public static IServiceCollection AddSearchFeature(this IServiceCollection services)
        => services.AddSingleton<SearchState>();

    public static IServiceCollection AddReaderFeature(this IServiceCollection services)
        => services.AddSingleton<ReaderState>()
                   .AddSingleton<VerseSelectState>();

    public static IServiceCollection AddLexiconFeature(this IServiceCollection services)
        => services.AddSingleton<LexiconQuickReferenceState>();

    /// <summary>
    /// Transient means every component that injects SettingsState gets a fresh instance, so nothing
    /// kept on the instance is shared between components.
    /// </summary>
    public static IServiceCollection AddSettingsFeature(this IServiceCollection services)
        => services.AddTransient<SettingsState>();
}
