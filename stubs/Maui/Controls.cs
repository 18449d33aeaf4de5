// Stand-in for .NET MAUI's Microsoft.Maui.Controls (Application, Page, ContentPage): the members that
// Nordaza.App calls. There is no native window: an alert is written to the host's log and
// completes at once, and XAML is not compiled, so InitializeComponent loads nothing.
namespace Microsoft.Maui.Controls;

public class Application
{
    public Application()
    {
        Current = this;
    }

    public static Application? Current { get; set; }

    public Page? MainPage { get; set; }

    protected void InitializeComponent()
    {
    }
}

public class Page
{
    public Task DisplayAlert(string title, string message, string cancel)
    {
        Console.WriteLine($"[alert] {title}: {message} [{cancel}]");
        return Task.CompletedTask;
    }

    protected void InitializeComponent()
    {
    }
}

public class ContentPage : Page
{
}
