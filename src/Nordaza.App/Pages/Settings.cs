/*
 * Settings page for font size, font family and colour theme, showing the app version at the
 * bottom. Current values are read through static SettingsState accessors on initialisation and on
 * each render. Changes are saved through the injected instance. The size slider updates the
 * preview label while dragging and saves only when released.
 */
using Nordaza.App.Features.Settings.State;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Maui.ApplicationModel;

namespace Nordaza.App.Pages;

[Route("/Home/Settings")]
public class Settings : ComponentBase
{
    /// <summary>
    /// null! silences the nullable warning, since injection assigns the property before any
    /// lifecycle method runs.
    /// </summary>
    [Inject]
    protected SettingsState settingsState { get; set; } = null!;

    /// <summary>
    /// Holds the slider's live value; it starts at the default size until OnInitializedAsync reads
    /// the stored one.
    /// </summary>
    int sliderValue { get; set; } = SettingsState.DEFAULT_FONT_SIZE;
    public string selectedFont = "roboto";
    /// <summary>
    /// Nothing here is awaited, so the method completes synchronously and the stored font and size
    /// are in place before the first render.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        selectedFont = SettingsState.GetFont();
        sliderValue = SettingsState.GetFontSize();
    }
    /// <summary>
    /// The field is set before the save is awaited, so the matching radio button already reflects
    /// the choice during the save.
    /// </summary>
    protected async Task SaveFont(string font)
    {
        this.selectedFont = font;

        await settingsState.SaveFont(font);
    }

    /// <summary>
    /// Saves whatever sliderValue holds at release; the oninput binder has already updated it while
    /// dragging.
    /// </summary>
    protected async Task SaveFontSize()
    {
        await settingsState.SaveFontSize(sliderValue);
    }

    /// <summary>
    /// Reads the stored font through the static accessor and does not touch the selectedFont field.
    /// </summary>
    protected string GetFont()
    {
        return SettingsState.GetFont();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h1>Settings</h1>\n\n");
        builder.OpenElement(1, "section");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "display: flex; flex-direction: column;");
        builder.OpenElement(4, "label");
        builder.AddAttribute(5, "for", "font-size-select");
        // The label's font size follows sliderValue, giving a live preview as the slider moves.
        builder.AddAttribute(6, "style", $"font-size: {sliderValue}px; line-height: 48px; margin: auto");
        builder.AddContent(7, "Font Size");
        builder.CloseElement();
        builder.AddMarkupContent(8, "\n\n");
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "class", "idk");
        builder.OpenElement(11, "input");
        builder.AddAttribute(12, "name", "mode");
        builder.AddAttribute(13, "id", "font-size-select");
        builder.AddAttribute(14, "type", "range");
        // The range limits come from SettingsState constants, so the slider cannot produce a size
        // outside them.
        builder.AddAttribute(15, "min", SettingsState.MIN_FONT_SIZE);
        builder.AddAttribute(16, "max", SettingsState.MAX_FONT_SIZE);
        // Fires only when the slider is released, so the value is persisted once per drag rather
        // than on every step.
        builder.AddAttribute(17, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SaveFontSize));
        builder.AddAttribute(18, "value", BindConverter.FormatValue(sliderValue));
        // The binder writes each intermediate slider value into sliderValue.
        // SetUpdatesAttributeName tells the renderer this handler keeps the value attribute up to
        // date.
        builder.AddAttribute(19, "oninput", EventCallback.Factory.CreateBinder(this, (int value) => sliderValue = value, sliderValue));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(20, "\n\n");

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "style", "display: flex; flex-direction: column");
        builder.AddMarkupContent(23, "<h2>Font</h2>\n\n");

        builder.OpenElement(24, "span");
        builder.OpenElement(25, "input");
        builder.AddAttribute(26, "id", "font-roboto");
        builder.AddAttribute(27, "type", "radio");
        // Exact, case-sensitive comparison: the stored font must be spelled "roboto", "Cursive" or
        // "Georgia" for a radio to appear checked.
        builder.AddAttribute(28, "checked", selectedFont == "roboto");
        builder.AddAttribute(29, "name", "Font");
        builder.AddAttribute(30, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => SaveFont("roboto")));
        builder.CloseElement();
        builder.AddMarkupContent(31, "\n<label for=\"font-roboto\" style=\"font-family: Roboto\">Default</label>");
        builder.CloseElement();

        builder.AddMarkupContent(32, "\n\n");

        builder.OpenElement(33, "span");
        builder.OpenElement(34, "input");
        builder.AddAttribute(35, "id", "font-cursive");
        builder.AddAttribute(36, "type", "radio");
        builder.AddAttribute(37, "checked", selectedFont == "Cursive");
        builder.AddAttribute(38, "name", "Font");
        builder.AddAttribute(39, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => SaveFont("Cursive")));
        builder.CloseElement();
        builder.AddMarkupContent(40, "\n<label for=\"font-cursive\" style=\"font-family: Cursive\">Cursive</label>");
        builder.CloseElement();

        builder.AddMarkupContent(41, "\n\n");

        builder.OpenElement(42, "span");
        builder.OpenElement(43, "input");
        builder.AddAttribute(44, "id", "font-georgia");
        builder.AddAttribute(45, "type", "radio");
        builder.AddAttribute(46, "checked", selectedFont == "Georgia");
        builder.AddAttribute(47, "name", "Font");
        builder.AddAttribute(48, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => SaveFont("Georgia")));
        builder.CloseElement();
        builder.AddMarkupContent(49, "\n<label for=\"font-georgia\" style=\"font-family: Georgia\">Georgia</label>");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(50, "\n\n");

        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "style", "display: flex; flex-direction: column;");
        builder.AddMarkupContent(53, "<h2>Color Theme</h2>\n");

        builder.OpenElement(54, "span");
        builder.OpenElement(55, "input");
        builder.AddAttribute(56, "name", "mode");
        builder.AddAttribute(57, "id", "use-dark-mode");
        builder.AddAttribute(58, "type", "radio");
        // Both theme radios read the stored flag on every render, so they show the saved theme
        // rather than local component state.
        builder.AddAttribute(59, "checked", SettingsState.GetDarkMode());
        builder.AddAttribute(60, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => settingsState.SetDarkMode(true)));
        builder.CloseElement();
        builder.AddMarkupContent(61, "\n");
        builder.OpenElement(62, "label");
        builder.AddAttribute(63, "for", "use-dark-mode");
        builder.AddAttribute(64, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => settingsState.SetDarkMode(true)));
        builder.AddContent(65, "Dark Mode");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(66, "\n");

        builder.OpenElement(67, "span");
        builder.OpenElement(68, "input");
        builder.AddAttribute(69, "name", "mode");
        builder.AddAttribute(70, "id", "use-light-mode");
        builder.AddAttribute(71, "type", "radio");
        builder.AddAttribute(72, "checked", !SettingsState.GetDarkMode());
        builder.AddAttribute(73, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => settingsState.SetDarkMode(false)));
        builder.CloseElement();
        builder.AddMarkupContent(74, "\n");
        builder.OpenElement(75, "label");
        builder.AddAttribute(76, "for", "use-light-mode");
        builder.AddAttribute(77, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => settingsState.SetDarkMode(false)));
        builder.AddContent(78, "Light Mode");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(79, "\n\n");

        builder.OpenElement(80, "h4");
        builder.AddContent(81, "Version ");
        // The version string comes from the MAUI application info of the running app.
        builder.AddContent(82, AppInfo.Current.VersionString);
        builder.CloseElement();

        builder.CloseElement();
    }
}
