/*
 * Declares the Android launcher activity that hosts the MAUI app. The listed configuration
 * changes, such as rotation or density, do not recreate it.
 */
using Android.App;
using Android.Content.PM;

namespace Nordaza.App;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
}
