// Stand-in for .NET MAUI's Microsoft.Maui.Hosting (MauiApp, MauiAppBuilder) and for
// AddMauiBlazorWebView: the members that Nordaza.App calls. stubs/MauiHost plays the phone: it
// hands the services registered here on to Blazor's container.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Hosting
{
    public sealed class MauiApp
    {
        private readonly Lazy<IServiceProvider> services;

        internal MauiApp(IServiceCollection registrations)
        {
            Registrations = registrations;
            services = new(registrations.BuildServiceProvider);
        }

        /// <summary>
        /// The services that the app registered, for the host to hand on; not a MAUI member.
        /// </summary>
        public IServiceCollection Registrations { get; }

        public IServiceProvider Services => services.Value;

        public static MauiAppBuilder CreateBuilder() => new();
    }

    public sealed class MauiAppBuilder
    {
        private Func<Application>? createApplication;

        internal MauiAppBuilder()
        {
            Services.AddLogging();
        }

        public IServiceCollection Services { get; } = new ServiceCollection();

        public MauiAppBuilder UseMauiApp<TApp>() where TApp : Application, new()
        {
            createApplication = () => new TApp();
            return this;
        }

        /// <summary>
        /// Fonts are the browser's here: the registrations are taken and left unused.
        /// </summary>
        public MauiAppBuilder ConfigureFonts(Action<IFontCollection> configureDelegate)
        {
            configureDelegate(new FontCollection());
            return this;
        }

        public MauiApp Build()
        {
            createApplication?.Invoke();
            return new MauiApp(Services);
        }

        private sealed class FontCollection : IFontCollection
        {
            public IFontCollection AddFont(string filename, string? alias = null) => this;
        }
    }

    public interface IFontCollection
    {
        IFontCollection AddFont(string filename, string? alias = null);
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class BlazorWebViewServiceCollectionExtensions
    {
        /// <summary>
        /// BlazorWebView's own services (the renderer, IJSRuntime, NavigationManager) are those of
        /// the host's Blazor, which stubs/MauiHost adds; nothing more is registered here.
        /// </summary>
        public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services) => services;
    }
}
