/*
 * Android entry point that starts the shared MAUI app.
 */
using Android.App;
using Android.Runtime;

namespace Nordaza.App;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
        // Forces dark mode for the whole app, whatever the system setting is.
        AndroidX.AppCompat.App.AppCompatDelegate.DefaultNightMode = AndroidX.AppCompat.App.AppCompatDelegate.ModeNightYes;

    }

    /// <summary>
    /// Defers all app setup to the shared builder.
    /// </summary>
    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
