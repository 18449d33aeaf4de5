/*
 * Receives the browser redirect that ends a web authentication flow. Android routes any view
 * intent with this custom scheme here.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Microsoft.Maui.Authentication;

namespace Nordaza.App;

[Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
[IntentFilter(new[] { Android.Content.Intent.ActionView },
  Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
  DataScheme = CALLBACK_SCHEME)]
public class WebAuthenticationCallbackActivity : WebAuthenticatorCallbackActivity
{
    // This scheme must match the authentication callback URI, or the redirect never arrives here.
    const string CALLBACK_SCHEME = "com.nordaza.cepherapp";
}
