// Stand-in for .NET MAUI's Microsoft.Maui.Storage (Preferences, FileSystem): the members that
// Nordaza.App calls, kept in plain files so that they work off the phone.
using System.Text.Json.Nodes;

namespace Microsoft.Maui.Storage;

/// <summary>
/// The app's private folder and its packaged files. The data folder is the per-user folder
/// ~/.local/share/Nordaza unless the environment variable MAUI_APP_DATA_DIRECTORY names another.
/// </summary>
public static class FileSystem
{
    public const string APP_DATA_VARIABLE = "MAUI_APP_DATA_DIRECTORY";

    public static string AppDataDirectory
    {
        get
        {
            var directory = Environment.GetEnvironmentVariable(APP_DATA_VARIABLE);
            if (string.IsNullOrEmpty(directory))
            {
                directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Nordaza");
            }

            Directory.CreateDirectory(directory);
            return directory;
        }
    }

    /// <summary>
    /// Opens a file packaged as a MauiAsset: Resources/Raw/&lt;filename&gt; beside the app's assembly.
    /// </summary>
    public static Task<Stream> OpenAppPackageFileAsync(string filename)
        => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Resources", "Raw", filename)));
}

/// <summary>
/// Key-value settings kept in preferences.json in the app data folder, so they survive a restart.
/// </summary>
public sealed class Preferences
{
    private static readonly object FileLock = new();

    public static Preferences Default { get; } = new();

    private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

    public static string Get(string key, string defaultValue) => Default.Get<string>(key, defaultValue);

    public static int Get(string key, int defaultValue) => Default.Get<int>(key, defaultValue);

    public static void Set(string key, string value) => Default.Set<string>(key, value);

    public static void Set(string key, int value) => Default.Set<int>(key, value);

    public T Get<T>(string key, T defaultValue)
    {
        lock (FileLock)
        {
            var value = Read()[key];
            return value is null ? defaultValue : value.GetValue<T>();
        }
    }

    public void Set<T>(string key, T value)
    {
        lock (FileLock)
        {
            var values = Read();
            values[key] = JsonValue.Create(value);
            File.WriteAllText(FilePath, values.ToJsonString());
        }
    }

    private static JsonObject Read()
        => File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath))!.AsObject() : new JsonObject();
}
