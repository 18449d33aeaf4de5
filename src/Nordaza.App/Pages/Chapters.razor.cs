/*
 * Loads the summary of the book named by the route value CommonBook when the page initializes,
 * using the injected SqliteManager for Text rows.
 */
using System;
using Nordaza.App.Features.Book.Data;
using Nordaza.App.Shared.Data;
using Nordaza.Core.Features.Book.Models;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Pages;

public partial class Chapters
{
    [Inject]
    SqliteManager<Text> Nordaza { get; set; }

    [Parameter]
    public string CommonBook { get; set; }

    public BookSummary? SelectedBook { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // SelectedBook stays null until this lookup completes, so the page's markup has to allow
        // for a missing summary while it renders.
        SelectedBook = await Nordaza.GetBookSummaryAsync(CommonBook);
    }
}
