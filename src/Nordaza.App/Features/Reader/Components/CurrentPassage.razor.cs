/*
 * Renders the current Bible passage with a heading, the verse list and previous/next chapter
 * buttons, and lets the page trigger chapter changes by swipe and scroll to a focused verse. On
 * the first render, it imports a scroll module, registers a .NET object reference with the page's
 * Helpers object and attaches swipe listeners to the root element. ReaderState raises
 * OnStateHasChanged, which re-renders the component and schedules a scroll when a focus passage is
 * set. Button clicks and swipe events both go through NextChapter and PreviousChapter, which clear
 * the verse selection before moving.
 */
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Shared.Components;
using Nordaza.App.Shared.Utilities;
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Models.Values;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Nordaza.App.Features.Reader.Components;

public class CurrentPassage : ComponentBase, IDisposable
{
    /// <summary>
    /// Added to every element this component builds; the spacer markup and the script tag carry the
    /// same attribute literally.
    /// </summary>
    private const string ScopeAttribute = "b-lyv56doto3";

    /// <summary>
    /// Defines window.Helpers only once per page, so later renders keep the existing object. A
    /// swiped-left event calls NextChapter and a swiped-right event calls PreviousChapter through
    /// the stored .NET reference.
    /// </summary>
    private const string SwipeScript = "<script b-lyv56doto3>\r\nif (!(\"Helpers\" in window)) {\r\n  class Helpers {\r\n    static dotNetHelper;\r\n\r\n    static setDotNetHelper(value) {\r\n      Helpers.dotNetHelper = value;\r\n    }\r\n\r\n    static async previousChapter(tabText) {\r\n      await Helpers.dotNetHelper.invokeMethodAsync('PreviousChapter');\r\n    }\r\n\r\n    static async nextChapter(tabText) {\r\n      await Helpers.dotNetHelper.invokeMethodAsync('NextChapter');\r\n    }\r\n  }\r\n\r\n  window.Helpers = Helpers;\r\n}\r\n\r\nfunction addSwipeHandlers(element) {\r\n    element.addEventListener(\"swiped-left\", (e) => {\r\n        e.stopPropagation();\r\n        console.log({ right: e });\r\n        Helpers.nextChapter();\r\n    });\r\n    element.addEventListener(\"swiped-right\", (e) => {\r\n        e.stopPropagation();\r\n        console.log({ left: e });\r\n        Helpers.previousChapter();\r\n    });\r\n}\r\n</script>";

    /// <summary>
    /// Created on first render and disposed in Dispose; the page's Helpers object uses it to call
    /// the JSInvokable methods.
    /// </summary>
    private DotNetObjectReference<CurrentPassage> dotNetHelper;
    [Inject]
    private ILogger<CurrentPassage> Logger { get; set; }
    [Inject]
    private ReaderState State { get; set; }
    [Inject]
    private VerseSelectState Selection { get; set; }
    [Inject]
    private IJSRuntime JS { get; set; }
    private ElementReference PassageRoot { get; set; }
    private IJSObjectReference ScrollJS { get; set; }
    /// <summary>
    /// Set by OnInitialized and by state changes, then used once by the next after-render pass.
    /// </summary>
    private bool ShouldScroll { get; set; } = false;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs once, after PassageRoot has been captured, so addSwipeHandlers gets a real element.
        if (firstRender)
        {
            ScrollJS = await JS.InvokeAsync<IJSObjectReference>("import", "./scripts/shared/scroll.js");
            dotNetHelper = DotNetObjectReference.Create(this);

            await JS.InvokeVoidAsync("Helpers.setDotNetHelper", dotNetHelper);
            await JS.InvokeVoidAsync("addSwipeHandlers", PassageRoot);
        }

        if (ShouldScroll)
        {
            try
            {
                // Cleared before the scroll call, so a failed scroll is not retried on every later
                // render.
                ShouldScroll = false;
                var (Book, Chapter, Verse) = State.FocusPassage.Start;
                // Builds the verse element id; for example, book "Song of Songs", chapter 3, verse
                // 5 gives "xsong_of_songs-3-5".
                var reference = $"x{Book.ToLower().Replace(' ', '_')}-{Chapter}-{Verse}";
                await ScrollJS.InvokeVoidAsync("scrollTo", $"#{reference}", 64);
            }
            catch (Exception e)
            {
                // Errors are written only to the console; rendering continues.
                Console.WriteLine(e.Message);
            }
        }
    }

    protected override void OnInitialized()
    {
        // A focus passage already present before the first render still gets scrolled to.
        ShouldScroll = State.FocusPassage != null;
        State.OnStateHasChanged += HandleReaderStateChange;
    }

    public void Dispose()
    {
        State.OnStateHasChanged -= HandleReaderStateChange;
        // Leaving the reader drops any verse selection.
        Selection.Clear();
        dotNetHelper?.Dispose();
        ScrollJS?.DisposeAsync();
    }

    private void HandleReaderStateChange()
    {
        Logger.LogInformation("passage changed: {}", State.Passage);
        // The event may be raised outside the renderer's context, so the flag and the re-render
        // are marshalled through InvokeAsync.
        InvokeAsync(() =>
        {
            ShouldScroll = State.FocusPassage != null;
            StateHasChanged();
        });
    }

    [JSInvokable]
    public async Task NextChapter()
    {
        // Checks the same bounds that hide the next button, so a swipe on Revelation 22 does
        // nothing.
        if (State.Passage != null && !IsLastChapter(State.Passage.Start))
        {
            Selection.Clear();
            await State.NextChapterAsync();
        }
    }

    [JSInvokable]
    public async Task PreviousChapter()
    {
        if (State.Passage != null && !IsFirstChapter(State.Passage.Start))
        {
            Selection.Clear();
            await State.PreviousChapterAsync();
        }
    }

    /// <summary>
    /// Genesis 1 has no previous chapter; this hides the previous button and blocks previous
    /// swipes.
    /// </summary>
    private static bool IsFirstChapter(NordazaTextReference passage) =>
        passage is { CommonBook: CommonBook.GENESIS, Chapter: 1 };

    /// <summary>
    /// Revelation 22 has no next chapter; this hides the next button and blocks next swipes.
    /// </summary>
    private static bool IsLastChapter(NordazaTextReference passage) =>
        passage is { CommonBook: CommonBook.REVELATION, Chapter: 22 };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "cmp-current-passage");
        // These swipe settings go on the same root element that receives the swipe listeners.
        builder.AddAttribute(2, "data-swipe-threshold", "33");
        builder.AddAttribute(3, "data-swipe-unit", "vw");
        builder.AddAttribute(4, ScopeAttribute);
        // Fills PassageRoot, which OnAfterRenderAsync passes to addSwipeHandlers.
        builder.AddElementReferenceCapture(5, value => PassageRoot = value);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "cmp-current-passage__toolbar");
        builder.AddAttribute(8, "style", "z-index: 30;");
        builder.AddAttribute(9, ScopeAttribute);
        // The heading appears only for full-chapter passages with loaded text. First requires
        // PassageText to have at least one verse.
        if (State.Passage != null && State.PassageText != null && State.Passage.Info.IsFullChapter)
        {
            Text first = State.PassageText.First();
            builder.OpenElement(10, "h1");
            builder.AddAttribute(11, ScopeAttribute);

            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "cmp-current-passage__book");
            builder.AddAttribute(14, ScopeAttribute);
            builder.AddContent(15, first.Book.ToTitleCase());
            builder.CloseElement();
            builder.AddMarkupContent(16, "\r\n                ");

            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "cmp-current-passage__common-book");
            builder.AddAttribute(19, ScopeAttribute);
            builder.AddContent(20, first.CommonBook.ToTitleCase());
            builder.CloseElement();
            builder.AddMarkupContent(21, "\r\n                ");

            builder.OpenElement(22, "span");
            builder.AddAttribute(23, "class", "cmp-current-passage__chapter");
            builder.AddAttribute(24, ScopeAttribute);
            builder.AddContent(25, first.Chapter);
            builder.CloseElement();

            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(26, "\r\n    ");

        builder.OpenElement(27, "article");
        builder.AddAttribute(28, ScopeAttribute);
        builder.OpenComponent<Passage>(29);
        builder.AddComponentParameter(30, "Verses", State.PassageText);
        builder.CloseComponent();
        builder.CloseElement();

        if (State.Passage != null)
        {
            // Only the start reference and the info are needed; start decides which buttons to
            // show.
            var (start, _, info) = State.Passage;
            builder.OpenElement(31, "footer");
            // The footer ignores pointer events so the passage beneath it stays usable, and the
            // buttons raise their own z-index above it.
            builder.AddAttribute(32, "style", "z-index: 40; pointer-events: none;");
            builder.AddAttribute(33, ScopeAttribute);
            if (info.IsFullChapter)
            {
                if (!IsFirstChapter(start))
                {
                    builder.OpenElement(34, "div");
                    builder.AddAttribute(35, "class", "button-wrapper");
                    builder.AddAttribute(36, ScopeAttribute);
                    builder.OpenComponent<Icon>(37);
                    builder.AddComponentParameter(38, "Name", "chevron_left_o24");
                    // Clicks use the same method as a right swipe, so the selection is cleared
                    // here too.
                    builder.AddComponentParameter(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PreviousChapter));
                    builder.AddComponentParameter(40, "id", "previous");
                    builder.AddComponentParameter(41, "style", "z-index: 50;");
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                // The spacer separates the previous and next positions, whether or not one of the
                // buttons is left out.
                builder.AddMarkupContent(42, "<span style=\"flex: 1;\" b-lyv56doto3></span>");
                if (!IsLastChapter(start))
                {
                    builder.OpenElement(43, "div");
                    builder.AddAttribute(44, "class", "button-wrapper");
                    builder.AddAttribute(45, ScopeAttribute);
                    builder.OpenComponent<Icon>(46);
                    builder.AddComponentParameter(47, "Name", "chevron_right_o24");
                    builder.AddComponentParameter(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextChapter));
                    builder.AddComponentParameter(49, "id", "next");
                    builder.AddComponentParameter(50, "style", "z-index: 50;");
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(51, "\r\n\r\n");
        // The script is emitted after the component's markup on every render; its guard keeps
        // Helpers from being redefined.
        builder.AddMarkupContent(52, SwipeScript);
    }
}
