/*
 * Carries passage flags; by default a passage is not a full chapter.
 */
namespace Nordaza.Core.Features.Book.Models.Values
{
    public record NordazaPassageInfo
    {
        public bool IsFullChapter { get; init; } = false;
    }
}
