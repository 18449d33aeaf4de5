// Stand-in for .NET MAUI's Microsoft.Maui.ApplicationModel (AppInfo, Clipboard): the members that
// Nordaza.App calls. The clipboard is the host's: it keeps the text and writes it to the log.
using System.Reflection;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.ApplicationModel
{
    public sealed class AppInfo
    {
        public static AppInfo Current { get; } = new();

        /// <summary>
        /// The version of the assembly that holds the app's Application class.
        /// </summary>
        public string VersionString
            => (Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly())?.GetName().Version?.ToString() ?? "";
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public sealed class Clipboard
    {
        private string? text;

        public static Clipboard Default { get; } = new();

        public Task SetTextAsync(string? text)
        {
            this.text = text;
            Console.WriteLine($"[clipboard] {text}");
            return Task.CompletedTask;
        }

        public Task<string?> GetTextAsync() => Task.FromResult(text);
    }
}
