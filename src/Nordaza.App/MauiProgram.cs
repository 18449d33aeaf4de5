/*
 * Builds the MAUI app by starting database initialization and registering fonts, each feature's
 * services and the Blazor WebView. It then waits for the database before building.
 */
using Nordaza.App.Features;
using Nordaza.App.Shared;
using Nordaza.App.Shared.Data;
using Microsoft.Extensions.Logging;

namespace Nordaza.App;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        try
        {
            // Started first so that the database work overlaps with service registration.
            var databaseInitialization = DatabaseUtilities.InitializeAsync();
            MauiAppBuilder builder = MauiApp.CreateBuilder();
            builder
                .UseMauiApp<App>()
                .ConfigureFonts(fonts => { fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular"); });

            builder.Services
                .AddDataServices()
                .AddSharedServices()
                .AddSearchFeature()
                .AddReaderFeature()
                .AddLexiconFeature()
                .AddSettingsFeature()
                .AddMauiBlazorWebView();

            // Blocks the calling thread; GetResult rethrows the task's own exception rather than
            // an AggregateException.
            databaseInitialization.GetAwaiter().GetResult();

            return builder.Build();
        }
        catch (Exception)
        {
            throw;
        }
    }
}
