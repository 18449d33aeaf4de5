/*
 * Builds a bUnit context from a new TestApp. MauiProgram's registrations are copied into its
 * services and JS interop is loose. Console output goes to a buffer that Log exposes, which is
 * where DisplayAlert and Clipboard.SetTextAsync write their lines.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Nordaza.Tests;

/// <summary>
/// A bUnit context fed the services that MauiProgram registers, with the stand-in's log captured.
/// </summary>
public sealed class AppTestContext : BunitContext
{
    private readonly StringWriter log = new();
    private readonly TextWriter console = Console.Out;

    public AppTestContext(Action<string>? beforeStart = null)
    {
        App = new TestApp(beforeStart);
        foreach (var service in App.Maui.Registrations)
        {
            // TryAdd keeps any service bUnit registered first, such as its NavigationManager,
            // ahead of the app's.
            Services.TryAdd(service);
        }

        JSInterop.Mode = JSRuntimeMode.Loose;
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        Console.SetOut(log);
    }

    public TestApp App { get; }

    public string Log => log.ToString();

    public NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    protected override void Dispose(bool disposing)
    {
        TestApp.Loaded(Get<Nordaza.App.Features.Reader.State.ReaderState>());
        // Puts back the writer saved at construction before bUnit disposes.
        Console.SetOut(console);
        base.Dispose(disposing);
    }
}
