/*
 * Holds the fixed navigation entries, each a tuple of route, label and icon name, shown in the
 * order listed.
 */
using Nordaza.Core.Features.Book.Models;

#nullable enable
namespace Nordaza.App.Shared.Components;

public partial class Navigation
{
    private readonly List<(string, string, string)> _links = new()
    {
        ("/Home", "Home", "home"),
        ("/Search", "Search", "search"),
        ("/Book", "Book", "book"),
        ("/Reader", "Read", "menu_book"),
        ("/Notes", "Notes", "note"),
        ("/Lexicon", "Lexicon", "lexicon"),
    };
}
