/*
 * Blazor component that renders a chapter's verses and keeps verse 0 apart as the chapter intro.
 * It imports a scrolling module when it initializes and a lexicon-interaction module after its
 * first render. After each render it re-attaches lexicon listeners and swipe-ignore handlers if
 * flags set by parameter changes or by selection ask for it. Tapping a verse toggles a
 * single-verse selection held in the shared VerseSelectState, whose change event re-renders this
 * component. Copying puts up to five consecutive verses, stripped of HTML, plus a reference on the
 * clipboard and then clears the selection.
 */
using Nordaza.App.Features.Lexicon.Events;
using Nordaza.App.Features.Lexicon.State;
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Shared.Utilities;
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Utility;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Text;
using System.Text.RegularExpressions;

namespace Nordaza.App.Features.Reader.Components;

public partial class Passage : ComponentBase, IDisposable
{
    /// <summary>
    /// It is set whenever new content may render, and it is cleared only once the interaction
    /// module has loaded and the listeners are attached.
    /// </summary>
    private bool ShouldUpdateLexiconListeners = true;

    const int MAX_VERSE_COPY_AMOUNT = 5;
    const int MAX_VERSE_SELECT_AMOUNT = 5;

    [Parameter]
    public required List<Text>? Verses { get; init; }
    /// <summary>
    /// CopySelection indexes this list by verse number minus one, so verses 1 to n must appear in
    /// order with no gaps.
    /// </summary>
    public List<Text> VersesWithoutIntro => (Verses ?? new List<Text>()).Where(x => x.Verse != 0).ToList();

    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private ILogger<Passage> Logger { get; set; }
    [Inject] private LexiconQuickReferenceState LexiconQuickReference { get; set; }
    private IJSObjectReference? PassageInteractionJS { get; set; }
    private IJSObjectReference? ScrollJS { get; set; }
    private ElementReference RootElement { get; set; }
    private ElementReference? EditElement { get; set; }
    private ElementReference? VerseSelectionCountElement { get; set; }
    private Text? ChapterIntro;
    private bool ShouldUpdateSwipeHandlers = false;

    [Inject] private VerseSelectState Selection { get; set; }

    private int VerseSelectionCount = 1;
    private int MaxVerseSelectionCount = 1;

    protected override async Task OnInitializedAsync()
    {
        UpdateChapterIntro();
        ScrollJS = await JS.InvokeAsync<IJSObjectReference>("import", "./scripts/shared/scroll.js");
        // Selection changes made anywhere re-render this component; Dispose removes the handler so
        // the shared state stops referring to it.
        Selection.OnStateHasChanged += StateHasChanged;
    }

    private void UpdateChapterIntro()
    {
        ChapterIntro = Verses?.Find(x => x.Verse == 0);
    }

    protected override async Task OnParametersSetAsync()
    {
        UpdateChapterIntro();
        ShouldUpdateLexiconListeners = true;
        base.OnParametersSet();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            PassageInteractionJS = await JS.InvokeAsync<IJSObjectReference>("import", "./scripts/lexicon/passage-interaction.js");
        }

        // The listeners attach to RootElement, which is set only after rendering, so this step
        // runs here and not when parameters change.
        if (ShouldUpdateLexiconListeners)
        {
            await AddLexiconListenersAsync();
        }

        if (ShouldUpdateSwipeHandlers)
        {
            await AddSwipeIgnoreHandlers();
        }
    }

    public void Dispose()
    {
        Selection.OnStateHasChanged -= StateHasChanged;
        ScrollJS?.DisposeAsync();
        PassageInteractionJS?.DisposeAsync();
    }

    private async Task AddLexiconListenersAsync()
    {
        // While the module is not loaded, the flag stays set and the next render tries again.
        if (PassageInteractionJS == null) return;
        ShouldUpdateLexiconListeners = false;
        await PassageInteractionJS.InvokeVoidAsync("addLexiconListeners", RootElement);
    }

    private async Task AddSwipeIgnoreHandlers()
    {
        // EditElement has a value only once the edit markup has rendered; until then the flag
        // stays set for a later render.
        if (EditElement.HasValue)
        {
            ShouldUpdateSwipeHandlers = false;
            await JS.InvokeVoidAsync("addIgnoreSwipeHandlers", EditElement);
        }
    }

    private void OnLexiconInspect(InspectEventArgs args)
    {
        Logger.LogInformation("{}(args.Query = {})", nameof(OnLexiconInspect), args.Query);
        if (args.Query != null)
        {
            LexiconQuickReference.LoadAsync(args.Query);
        }
    }

    private async void ToggleSelectVerse(Text text)
    {
        // Tapping the verse that is already selected deselects it and resets the note form.
        if (Selection.Current.Contains(text))
        {
            Selection.RemoveFromSelection(text);
            ResetNoteForm(text);
            return;
        }
        else {
            // Only one verse is kept selected, so any earlier selection is cleared first.
            if (Selection.Current.Any())  {
                Selection.Clear();
                ResetNoteForm();
            }

            Selection.AddToSelection(text);

            ShouldUpdateSwipeHandlers = true;
            // For example, if the last verse is 30 and verse 28 is selected, 30 - 28 + 1 = 3
            // verses can be chosen; from verse 10 the result is 21, which is clamped to 5.
            uint versesLeftInChapter = Verses.Last().Verse - Selection.Current.First().Verse + 1;
            MaxVerseSelectionCount = int.Clamp((int)versesLeftInChapter, 0, MAX_VERSE_SELECT_AMOUNT);
            // Because this method is async void, it asks for a render itself once the scroll
            // finishes.
            await ScrollToVerse(text);
            StateHasChanged();
        }
    }

    /// <summary>
    /// It puts the count back to one verse, drops the element references and makes the next render
    /// re-attach the lexicon listeners.
    /// </summary>
    private void ResetNoteForm(Text? text = null) {
        VerseSelectionCountElement = null;
        ShouldUpdateLexiconListeners = true;
        EditElement = null;
        MaxVerseSelectionCount = 1;
        VerseSelectionCount = 1;
        if (text != null)
        {
            Selection.RemoveFromSelection(text);
        }
    }

    private async Task OnVerseSelectionCountChange(ChangeEventArgs e) {
        // The count input sends its value as a string, which is parsed to an int; focus then goes
        // back to that input when its reference is set.
        VerseSelectionCount = int.Parse((string?)e.Value ?? "");
        await (VerseSelectionCountElement?.FocusAsync() ?? ValueTask.CompletedTask);
    }

    private async Task ScrollToVerse(Text text)
    {
        // For book "A B", chapter 2, verse 4, the selector is #xa_b-2-4, and scrollTo receives it
        // together with the 64 buffer.
        const int buffer = 64;
        string book = text.CommonBook.ToLower().Replace(' ', '_');
        await ScrollJS.InvokeVoidAsync("scrollTo", $"#x{book}-{text.Chapter}-{text.Verse}", buffer);
    }

    /// <summary>
    /// It matches any HTML tag or a literal &amp;nbsp; entity, and the copy step removes both.
    /// </summary>
    [GeneratedRegex("<[^>]+>|&nbsp;")]
    private static partial Regex HTMLSanitizer();

    private async Task CopySelection() {
        Text? selected = Selection.Current.FirstOrDefault();
        if (selected is null || Verses is null) return;
        StringBuilder str = new();
        
        // For example, verse 3 with a count of 8 gives end 10 and max clamped to 3 + 5 - 1 = 7, so
        // range 5 copies verses 3 to 7 and the partial-copy alert is shown.
        int start = (int)selected.Verse;
        int end = (int)selected.Verse + VerseSelectionCount - 1;
        int max = int.Clamp(end, 0, start + MAX_VERSE_COPY_AMOUNT - 1);
        int range = max - start + 1;
        foreach (var verse in Enumerable.Range(start, range))
        {
            str.Append(HTMLSanitizer().Replace(VersesWithoutIntro[verse - 1].NordazaText, "").Trim());
            str.Append(' ');
        }

        str.Append(selected.Book.ToTitleCase());
        // The common name is added in parentheses only when the book has an entry in
        // HebrewToCommon.
        var commonName = BookNameConversions.HebrewToCommon.GetValueOrDefault(selected.Book, "");
        if (commonName != "")
            str.AppendFormat(" ({0}) ", commonName.ToTitleCase());
        str.AppendFormat("{0}:{1}", selected.Chapter, start);
        // The range suffix appears only when more than one verse was copied, as in 3:3-7.
        if (start != max)
        {
            str.Append('-');
            str.Append(max);
        }

        await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.Default.SetTextAsync(str.ToString());
        string message = "";
        string header;
        // If end is past max, the requested count was cut down to MAX_VERSE_COPY_AMOUNT.
        if (end > max) {
            header = "Text partially copied";
            message = $"You can only select {MAX_VERSE_COPY_AMOUNT} at a time";
        }
        else {
            header = "Text copied!";
        }

        await Microsoft.Maui.Controls.Application.Current!.MainPage!.DisplayAlert(header, message, "OK");
        // The copied verse is still selected, so toggling it here deselects it and resets the note
        // form.
        ToggleSelectVerse(selected);
    }
}
