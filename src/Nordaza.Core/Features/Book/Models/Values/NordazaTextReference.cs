/*
 * Book name with optional chapter and verse, both null unless given.
 */
namespace Nordaza.Core.Features.Book.Models.Values
{
    public record NordazaTextReference(string CommonBook, uint? Chapter = null, uint? Verse = null);
}
