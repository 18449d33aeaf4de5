/*
 * Stores the font, font size and theme in app Preferences and applies them to the page by running
 * JavaScript through the JS runtime's eval. Init reapplies the stored size and theme at launch.
 * Each save method writes its preference first and then pushes the value into the DOM.
 */
using System.Text.Json;
using Microsoft.JSInterop;

namespace Nordaza.App.Features.Settings.State;

/// <summary>
/// State for settings page.
/// </summary>
public class SettingsState
{
    public static readonly int DEFAULT_FONT_SIZE = 14;
    public static readonly int MIN_FONT_SIZE = 10;
    public static readonly int MAX_FONT_SIZE = 26;

    public static readonly string DEFAULT_THEME = "light";

    private IJSRuntime _js;

    public SettingsState(IJSRuntime js)
    {
        _js = js;
    }

    /// <summary>
    /// Setup stored values on launch.
    /// </summary>
    public async Task Init()
    {
        // Each step has its own try, so a failed size update still lets the theme be applied, and
        // errors are swallowed.
        try
        {
            await SetFontSizeGlobally();
        }
        catch (Exception)
        {
        }

        try
        {
            await SetThemeGlobally();
        }
        catch (Exception)
        {
        }
    }

    #region Font

    public static string GetFont()
        => Preferences.Get("selectedfont", "roboto");

    public async Task SaveFont(string font)
    {
        Preferences.Set("selectedfont", font);
        // Serializing turns the font name into a quoted, escaped JavaScript string literal, and a
        // null font becomes an empty string.
        await _js.InvokeVoidAsync("eval", $"document.getElementsByTagName('main')[0].style.fontFamily = {JsonSerializer.Serialize(font ?? "")}");
    }

    #endregion

    #region Size

    public static int GetFontSize()
        => Preferences.Get("fontsize", DEFAULT_FONT_SIZE);

    public async Task SaveFontSize(int pt)
    {
        Preferences.Set("fontsize", pt);
        await SetFontSizeGlobally(pt);
    }

    public async Task SetFontSizeGlobally(int? pt = null)
    {
        if (!pt.HasValue)
            pt = GetFontSize();

        // An int such as 14 yields '14pt'. The value is not checked against MIN_FONT_SIZE or
        // MAX_FONT_SIZE.
        await _js.InvokeVoidAsync("eval", $"document.getElementsByTagName('html')[0].style.fontSize = '{pt}pt'");
    }

    #endregion

    #region Theme

    /// <summary>
    /// Only a stored "dark" gives true. The "light" default and any other value give false.
    /// </summary>
    public static bool GetDarkMode()
        => Preferences.Get("darkmode", DEFAULT_THEME) == "dark";

    public async Task SetDarkMode(bool useDark)
    {
        string newTheme = useDark ? "dark" : "light";
        Preferences.Set("darkmode", newTheme);
        await SetThemeGlobally(newTheme);
    }

    public async Task SetThemeGlobally(string? theme = null)
    {
        if (theme == null)
            theme = GetDarkMode() ? "dark" : "light";

        await _js.InvokeVoidAsync("eval", $"document.body.dataset['theme'] = {JsonSerializer.Serialize(theme)}");
    }

    #endregion
}
