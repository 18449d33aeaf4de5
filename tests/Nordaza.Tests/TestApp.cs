using Microsoft.Maui.Storage;
using Nordaza.App;
using Nordaza.App.Features.Reader.State;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nordaza.Tests;

/// <summary>
/// The app as MauiProgram joins it, with its data folder in a new temporary folder.
/// </summary>
public sealed class TestApp
{
    public TestApp(Action<string>? beforeStart = null)
    {
        Folder = Path.Combine(Path.GetTempPath(), "nordaza-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Environment.SetEnvironmentVariable(FileSystem.APP_DATA_VARIABLE, Folder);
        beforeStart?.Invoke(Folder);
        Maui = MauiProgram.CreateMauiApp();
    }

    public string Folder { get; }

    public MauiApp Maui { get; }

    public T Get<T>() where T : notnull => Maui.Services.GetRequiredService<T>();

    /// <summary>
    /// The reader once it has opened the saved place that its constructor starts loading (and
    /// saves again, in whichever app data folder is current then).
    /// </summary>
    public static ReaderState Loaded(ReaderState reader)
    {
        for (var i = 0; i < 100 && reader.PassageText == null; i++)
        {
            Thread.Sleep(50);
        }

        return reader;
    }
}
