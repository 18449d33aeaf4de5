/*
 * Implements the search page. Input of three or more characters is debounced into a search on the
 * injected SearchState, filtered by the chosen book, and results arrive later through the state's
 * OnResult event. SearchState is a singleton, so the term, results and scroll offset outlive this
 * component, and returning from the reader restores them. Results show twenty at a time. Picking
 * one saves the scroll offset, opens its chapter in ReaderState, then navigates to the reader.
 */
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Features.Search.State;
using Nordaza.App.Shared.Components;
using Nordaza.App.Shared.Utilities;
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Models.Extensions;
using Nordaza.Core.Features.Book.Models.Values;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace Nordaza.App.Pages;

[Route("/Search")]
public class Search : ComponentBase, IDisposable
{
	/// <summary>
	/// Page size for results: the first render shows 20, and each "Load more" click adds 20.
	/// </summary>
	private const int DEFAULT_RESULT_COUNT = 20;

	private int VisibleResultCount { get; set; } = DEFAULT_RESULT_COUNT;

	private string SearchInput { get; set; } = "";

	/// <summary>
	/// Bound to the input's value attribute and set only on initialisation. Because it never
	/// changes afterwards, re-renders do not overwrite what the user is typing.
	/// </summary>
	private string RawSearchInput { get; set; } = "";

	private string HighlightSearchInput { get; set; } = "";

	/// <summary>
	/// "ALL" is the value of the first option and means no book filter; StartSearch turns it into
	/// null.
	/// </summary>
	private string SelectedBook { get; set; } = "ALL";

	[Inject]
	private SearchState State { get; set; }

	[Inject]
	private ILogger<Search> Logger { get; set; }

	[Inject]
	private IJSRuntime JS { get; set; }

	[Inject]
	private ReaderState Reader { get; set; }

	[Inject]
	private NavigationManager Navigation { get; set; }

	private List<Text> ResultList { get; set; }
	private UIHelper.DebouncedMethod<string> DebouncedSearch { get; set; }

	/// <summary>
	/// Stays null while no results exist. The render uses that null, rather than an empty list, to
	/// choose between "Loading..." and "No results found."
	/// </summary>
	private IEnumerable<Text>? VisibleResults => ResultList?.Take(VisibleResultCount);


	protected override void OnInitialized()
	{
		// Subscribing before anything else ensures that results from a search started on this page
		// are delivered to this component.
		State.OnResult += SearchResultHandler;
		// Reads the term and results kept on the singleton state, so a revisit shows the previous
		// search without running it again.
		ResultList = State.Results;
		SearchInput = State.Term;
		RawSearchInput = SearchInput;

		Logger.LogInformation("initialize search");

		// Wraps StartSearch in UIHelper's debounce with 350 as its delay. Only typed input goes
		// through this wrapper; SelectBook calls StartSearch directly.
		DebouncedSearch = UIHelper.Debounce<string>(StartSearch, 350);

		base.OnInitialized();
	}



	protected override async Task OnAfterRenderAsync(bool first)
	{
		if (first)
		{
			// Runs only on the first render and only after SelectVerse has stored an offset. It
			// scrolls the main element back to where the user was before opening a verse.
			if (State.ScrollOffset is not null)
			{
				await JS.InvokeVoidAsync("eval", $"document.querySelector('main').scroll(0, {State.ScrollOffset})");
			}
		}
	}


	/// <summary>
	/// Detaching the handler matters because the singleton state would otherwise keep calling this
	/// component after it has left the page.
	/// </summary>
	public void Dispose()
	{
		State.OnResult -= SearchResultHandler;
	}

	/// <summary>
	/// Replaces the whole list and resets paging to the first 20, so "Load more" always starts from
	/// the top of a new result set.
	/// </summary>
	private void SearchResultHandler(List<Text> results, string query)
	{
		Logger.LogDebug("Got {} result(s)", results.Count);
		Logger.LogDebug("Sample: {}", results.FirstOrDefault());
		ResultList = results;
		VisibleResultCount = DEFAULT_RESULT_COUNT;
		HighlightSearchInput = query;
		// InvokeAsync runs the re-render on the component's dispatcher, because the event may be
		// raised outside it.
		InvokeAsync(StateHasChanged);
	}

	/// <summary>
	/// The event callback re-renders the component afterwards, so the extra results appear without
	/// an explicit StateHasChanged.
	/// </summary>
	private void ShowMore()
	{
		VisibleResultCount += DEFAULT_RESULT_COUNT;
	}

	private async Task SelectVerse(Text verse)
	{
		// The detector div sits at the top of the content, so its top is negative once the page is
		// scrolled. For example, scrolled 300px gives -300, stored as an offset of 300.
		var top	= await JS.InvokeAsync<double>("eval", "document.getElementById('scroll-detector').getBoundingClientRect().top");

		State.ScrollOffset = -top;

		await FocusVerseInReader(verse);
	}

	private async Task FocusVerseInReader(Text verse)
	{
		// Start and end are the same verse reference with IsFullChapter set. The chapter is opened
		// before navigating so the reader already has it when it renders.
		await Reader.OpenChapterFromFocusAsync(new NordazaPassage(verse.ToReference(), verse.ToReference(), new() {
			IsFullChapter = true
		}));

		this.Navigation.NavigateTo("/Reader");
	}

	public void OnSearchInput(ChangeEventArgs eventArgs)
	{
		SearchInput = eventArgs.Value?.ToString() ?? "";

		Logger.LogDebug("OnSearchInput({})", SearchInput);

		// Under three characters nothing is searched and the previous results stay on screen. For
		// example, "ab" does nothing, while "abc" queues a debounced search.
		if (SearchInput.Length < 3)
			return;

		DebouncedSearch.Invoke(SearchInput);
	}
	
	/// <summary>
	/// Changing the book searches again at once with the current text, but only if that text
	/// already meets the three-character minimum.
	/// </summary>
	public void SelectBook(string book)
	{
		SelectedBook = book;

		if (SearchInput.Length < 3)
			return;

		StartSearch(SearchInput);
	}

	private async Task OnKeyUp(KeyboardEventArgs eventArgs)
	{
		// Enter only blurs the field. The search itself is driven by the input events.
		if (eventArgs.Code != "Enter")
			return;
		
		await JS.InvokeVoidAsync("eval", $"document.getElementById('search').blur()");
	}
	 
	private void StartSearch(string term)
	{
		Logger.LogInformation("execute search: {Term}", term);
		// The call is not awaited; results are delivered through the OnResult event to
		// SearchResultHandler.
		State.SearchAsync(term, SelectedBook == "ALL" ? null : SelectedBook);
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<div id=\"scroll-detector\" style=\"position: relative; top: 0\"></div>\n\n");

		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "class", "cmp-search");

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "search-box-wrapper");

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "cmp-search-box");
		builder.OpenElement(7, "label");
		builder.AddAttribute(8, "for", "search");
		builder.OpenComponent<Icon>(9);
		builder.AddComponentParameter(10, "Name", "search_o24");
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(11, "\n");
		builder.OpenElement(12, "input");
		builder.AddAttribute(13, "id", "search");
		builder.AddAttribute(14, "type", "text");
		builder.AddAttribute(15, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
		builder.AddAttribute(16, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyUp));
		builder.AddAttribute(17, "placeholder", "Search");
		builder.AddAttribute(18, "value", RawSearchInput);
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(19, "\n");

		builder.OpenElement(20, "div");
		builder.AddAttribute(21, "class", "cmp-search-box");
		builder.AddAttribute(22, "style", "margin-top: 1em");
		builder.OpenElement(23, "select");
		builder.AddAttribute(24, "id", "book-select");
		// A null option value becomes an empty string, which is not "ALL" and so is passed to the
		// search as the book.
		builder.AddAttribute(25, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => SelectBook((string?)e.Value ?? "")));
		builder.OpenElement(26, "option");
		builder.AddAttribute(27, "selected");
		builder.AddAttribute(28, "value", "ALL");
		builder.AddContent(29, "All books");
		builder.CloseElement();

		// Builds one option per common book name, skipping AdditionalBooks. The label reads
		// "Hebrew name (common name)" in title case, and the Hebrew part is empty when the name is
		// not in CommonToHebrew.
		foreach (var commonName in SortedCommonBooks.Names)
		{
			if (BookNameConversions.AdditionalBooks.Contains(commonName))
				continue;

			var hebrewName = BookNameConversions.CommonToHebrew.GetValueOrDefault(commonName, "");

			builder.OpenElement(30, "option");
			builder.AddAttribute(31, "value", commonName);
			builder.AddContent(32, StringExtensions.ToTitleCase(hebrewName));
			builder.AddContent(33, " (");
			builder.AddContent(34, StringExtensions.ToTitleCase(commonName));
			builder.AddContent(35, ")");
			builder.CloseElement();
		}

		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(36, "\n\n");

		builder.OpenElement(37, "div");
		builder.AddAttribute(38, "class", "cmp-search-results");

		// Null results plus a non-empty term shows "Loading..."; with an empty term the area stays
		// blank.
		if (VisibleResults == null)
		{
			if (!string.IsNullOrEmpty(SearchInput))
				builder.AddMarkupContent(39, "<span class=\"search-status\">Loading...</span>");
		}
		else
		{
			// The empty-results message is followed by an empty list element, because the ol is
			// still emitted.
			if (VisibleResults.Count() == 0)
				builder.AddMarkupContent(40, "<span class=\"search-status\">No results found.</span>");

			builder.OpenElement(41, "ol");
			builder.AddAttribute(42, "class", "cmp-search-results__list");

			foreach (var item in VisibleResults)
			{
				builder.OpenElement(43, "li");
				// Keying each li by its Text object lets the renderer match list items between
				// renders instead of matching by position.
				builder.SetKey(item);
				builder.OpenElement(44, "button");
				builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectVerse(item)));
				builder.AddAttribute(46, "type", "button");
				builder.AddAttribute(47, "id", $"text-{item.TextId}");

				builder.OpenElement(48, "h2");
				builder.AddContent(49, StringExtensions.ToTitleCase(item.Book));
				builder.AddContent(50, " (");
				builder.AddContent(51, StringExtensions.ToTitleCase(item.CommonBook));
				builder.AddContent(52, ") ");
				builder.AddContent(53, item.Chapter);
				builder.AddContent(54, ":");
				builder.AddContent(55, item.Verse);
				builder.CloseElement();

				builder.AddMarkupContent(56, "\n");

				builder.OpenElement(57, "span");
				// The snippet comes from MatchingSubstring over the verse text around the state's
				// HighlightTerm, with 160 as its length argument, then passed through AsHtml.
				builder.AddContent(58, StringExtensions.AsHtml(StringExtensions.MatchingSubstring(item.NordazaText, State.HighlightTerm, 160)));
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();

			// The button appears while results remain hidden. With 45 results it shows at 20 and
			// 40 visible; at 60 it disappears.
			if (ResultList.Count > VisibleResultCount)
			{
				builder.OpenElement(59, "div");
				builder.AddAttribute(60, "style", "width: 100%");
				builder.OpenElement(61, "button");
				builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowMore));
				builder.AddAttribute(63, "class", "more");
				builder.AddContent(64, "Load more");
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.AddMarkupContent(65, "<div style=\"height: 25vh\"></div>");
		}

		builder.CloseElement();
		builder.CloseElement();
	}
} 
