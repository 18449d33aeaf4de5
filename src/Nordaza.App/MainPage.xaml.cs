/*
 * Code-behind for the main page, which only loads its XAML.
 */
namespace Nordaza.App;

public partial class MainPage : ContentPage
{
    public MainPage()
    {
        InitializeComponent();
    }
}
