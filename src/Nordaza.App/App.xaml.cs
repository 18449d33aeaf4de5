/*
 * Creates the application and makes a new MainPage its root page.
 */
namespace Nordaza.App;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();

        MainPage = new MainPage();
    }
}
