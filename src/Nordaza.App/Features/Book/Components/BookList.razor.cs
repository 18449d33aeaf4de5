/*
 * Shows the books as a sectioned list and reports the book the user picks. Book summaries are
 * loaded from the injected SQLite manager when the component initializes, and nothing is rendered
 * until that load finishes. Each section gets a header and a nav of buttons. A book whose common
 * name is in the additional-books set gets a button that only shows an alert. Every other book's
 * button raises OnBookSelected with its summary.
 */
namespace Nordaza.App.Features.Book.Components;

#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nordaza.App.Features.Book.Data;
using Nordaza.App.Shared.Components;
using Nordaza.App.Shared.Data;
using Nordaza.App.Shared.Utilities;
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Maui.Controls;

#endregion

public class BookList : ComponentBase
{
	#region Constants

	/// <summary>
	/// Scope identifier for scoped CSS, added as a valueless attribute on each element so that the
	/// component's isolated styles match it.
	/// </summary>
	private const string ScopeAttribute = "b-lriod6cixi";

	#endregion

	#region Properties

	[Inject] private SqliteManager<Text> Nordaza { get; set; }

	[Parameter]
	public EventCallback<BookSummary> OnBookSelected { get; set; }

	/// <summary>
	/// Stays null until OnInitializedAsync completes, and BuildRenderTree reads null as "not loaded
	/// yet".
	/// </summary>
	private List<BookSummary>? Summaries { get; set; }

	#endregion

	#region Methods

	protected override async Task OnInitializedAsync()
	{
		this.Summaries = await this.Nordaza.GetBookSummariesAsync();
	}

	private void SelectBook(BookSummary summary)
	{
		// With no handler bound by the parent, clicking a book does nothing.
		if(this.OnBookSelected.HasDelegate)
		{
			this.OnBookSelected.InvokeAsync(summary);
		}
	}

	/// <summary>
	/// Shows a modal alert through the MAUI main page, and does not pass the book to
	/// OnBookSelected.
	/// </summary>
	private static async Task MissingBookAlert()
	{
		await Application.Current.MainPage.DisplayAlert("Book Unavailable", "This book is unavailable in the Abridged version of The Nordaza. Upgrade to the paid version of The Nordaza to read this chapter.", "OK");
	}

	/// <summary>
	/// Sequence numbers are fixed per source position rather than per item, so loop iterations
	/// reuse them. SetKey lets the diff match sections and books across renders.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if(this.Summaries == null)
		{
			return;
		}

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "cmp-book-list");
		builder.AddAttribute(2, ScopeAttribute);

		// AsSections yields a tuple for each group: the common section name, the section name and
		// the books in that group.
		foreach(var (commonSection, section, books) in this.Summaries.AsSections())
		{
			builder.OpenElement(3, "section");
			builder.AddAttribute(4, ScopeAttribute);
			builder.SetKey(commonSection);

			builder.OpenElement(5, "header");
			builder.AddAttribute(6, ScopeAttribute);
			builder.OpenElement(7, "h1");
			builder.AddAttribute(8, ScopeAttribute);
			builder.AddContent(9, section.ToTitleCase());
			builder.AddContent(10, " (");
			builder.AddContent(11, commonSection.ToTitleCase());
			builder.AddContent(12, ")");
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(13, "\r\n            ");

			builder.OpenElement(14, "nav");
			builder.AddAttribute(15, ScopeAttribute);

			foreach(BookSummary book in books)
			{
				// The lookup upper-cases CommonBook, so a match depends on the set holding names
				// in upper case.
				if(BookNameConversions.AdditionalBooks.Contains(book.CommonBook.ToUpper()))
				{
					builder.OpenElement(16, "button");
					builder.AddAttribute(17, "class", "hidden");
					builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MissingBookAlert));
					builder.AddAttribute(19, ScopeAttribute);
					builder.SetKey(book);

					builder.OpenElement(20, "span");
					builder.AddAttribute(21, ScopeAttribute);
					builder.AddContent(22, book.Book.ToTitleCase());
					builder.AddContent(23, " ");
					builder.OpenElement(24, "span");
					builder.AddAttribute(25, "class", "common-book");
					builder.AddAttribute(26, ScopeAttribute);
					builder.AddContent(27, "(");
					builder.AddContent(28, book.CommonBook.ToTitleCase());
					builder.AddContent(29, ")");
					builder.CloseElement();
					builder.CloseElement();

					builder.CloseElement();
				}
				else
				{
					builder.OpenElement(30, "button");
					// Each iteration captures its own book, so every button passes the summary it
					// displays.
					builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.SelectBook(book)));
					builder.AddAttribute(32, "type", "button");
					builder.AddAttribute(33, ScopeAttribute);
					builder.SetKey(book);

					builder.OpenElement(34, "span");
					builder.AddAttribute(35, ScopeAttribute);
					builder.AddContent(36, book.Book.ToTitleCase());
					builder.AddContent(37, " ");
					builder.OpenElement(38, "span");
					builder.AddAttribute(39, "class", "common-book");
					builder.AddAttribute(40, ScopeAttribute);
					builder.AddContent(41, "(");
					builder.AddContent(42, book.CommonBook.ToTitleCase());
					builder.AddContent(43, ")");
					builder.CloseElement();
					builder.CloseElement();

					builder.AddMarkupContent(44, "\r\n\t\t\t\t\t\t");

					builder.OpenComponent<Icon>(45);
					builder.AddComponentParameter(46, "Name", "chevron_right_o24");
					builder.CloseComponent();

					builder.CloseElement();
				}
			}

			builder.CloseElement();
			builder.CloseElement();
		}

		builder.CloseElement();
	}

	#endregion
}
