/*
 * Renders the chapter picker for the book passed in SelectedBook: a heading with its name and
 * common name, then one grid cell per chapter. Clicking a cell opens that chapter in the shared
 * reader state, then navigates to the reader page.
 */
namespace Nordaza.App.Features.Book.Components;

#region Using Directives

using System;
using System.Linq;
using System.Threading.Tasks;
using Nordaza.App.Features.Book.Data;
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Shared.Data;
using Nordaza.App.Shared.Utilities;
using Nordaza.Core.Features.Book.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

#endregion

public class ChapterList : ComponentBase
{
	#region Constants

	private const string ScopeAttribute = "b-om60atutsg";

	#endregion

	#region Properties

	[Inject] private ReaderState Reader { get; set; }
	[Inject] private NavigationManager Navigation { get; set; }

	[Parameter]
	public BookSummary? SelectedBook { get; set; }

	#endregion

	#region Methods

	/// <summary>
	/// Only reachable from rendered cells, which exist only while SelectedBook is non-null, so the
	/// null-forgiving access holds.
	/// </summary>
	private async Task SelectChapter(UInt32 chapter)
	{
		await this.Reader.OpenChapterAsync
		(
			this.SelectedBook!.CommonBook,
			chapter
		);

		// Navigation waits for OpenChapterAsync to finish, and if that call throws, the navigation
		// is skipped.
		this.Navigation.NavigateTo("/Reader");
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// A null book renders nothing, so no chapter cells or click handlers exist.
		if(this.SelectedBook == null)
		{
			return;
		}

		builder.OpenElement(0, "h2");
		builder.AddAttribute(1, ScopeAttribute);
		builder.AddContent(2, this.SelectedBook.Book.ToTitleCase());
		builder.AddContent(3, " ");
		builder.OpenElement(4, "span");
		builder.AddAttribute(5, ScopeAttribute);
		builder.AddContent(6, "(");
		builder.AddContent(7, this.SelectedBook.CommonBook.ToTitleCase());
		builder.AddContent(8, ")");
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(9, "\r\n\r\n");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "cmp-book-list");
		builder.AddAttribute(12, ScopeAttribute);
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "grid-container");
		builder.AddAttribute(15, ScopeAttribute);

		// Chapters are numbered from 1. For example, Chapters = 3 yields 1, 2 and 3, and 0 yields
		// no cells.
		foreach(int chapter in Enumerable.Range(1, this.SelectedBook.Chapters))
		{
			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "class", "grid-item");
			// The foreach variable is fresh for each iteration, so every cell opens its own
			// chapter number.
			builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.SelectChapter((UInt32)chapter)));
			builder.AddAttribute(19, ScopeAttribute);
			builder.AddContent(20, chapter);
			builder.CloseElement();
		}

		builder.CloseElement();
		builder.CloseElement();
	}

	#endregion
}
