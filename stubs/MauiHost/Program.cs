// Stand-in for the phone and its BlazorWebView: starts the app through MauiProgram.CreateMauiApp(),
// serves the app's wwwroot at / (index.html for every app route, with Blazor's server script in
// place of the WebView's) and renders the root component Main into #app, as MainPage.xaml says.
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Nordaza.App;

var maui = MauiProgram.CreateMauiApp();

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5000");
}

builder.WebHost.UseStaticWebAssets();
builder.Services.AddServerSideBlazor(options => options.RootComponents.RegisterForJavaScript<Main>("main"));
foreach (var service in maui.Registrations)
{
    // A phone runs one WebView for the app's whole life; here every page load is a WebView of its
    // own (a Blazor circuit), so the app's singletons live as long as their page.
    builder.Services.TryAdd(service is { Lifetime: ServiceLifetime.Singleton, ImplementationType: not null }
        ? ServiceDescriptor.Scoped(service.ServiceType, service.ImplementationType)
        : service);
}

var app = builder.Build();
app.UseStaticFiles();
app.MapBlazorHub();

var hostPage = app.Environment.WebRootFileProvider.GetFileInfo("index.html");
string page;
using (var reader = new StreamReader(hostPage.CreateReadStream()))
{
    page = reader.ReadToEnd()
        .Replace("_framework/blazor.webview.js", "_framework/blazor.server.js")
        .Replace("</body>", "<script>Blazor.start().then(() => Blazor.rootComponents.add(document.querySelector('#app'), 'main', {}));</script>\n</body>");
}

app.MapFallback(() => Results.Content(page, "text/html"));
app.Run();
