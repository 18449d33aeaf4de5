/*
 * Pairs a start reference with an optional end reference and info.
 */
namespace Nordaza.Core.Features.Book.Models.Values
{
    public record NordazaPassage(NordazaTextReference Start, NordazaTextReference? End, NordazaPassageInfo Info);
}
