/*
 * Builds a NordazaTextReference from a Text's CommonBook, Chapter and Verse values.
 */
using Nordaza.Core.Features.Book.Models.Values;

namespace Nordaza.Core.Features.Book.Models.Extensions;

public static class TextExtensions
{
    public static NordazaTextReference ToReference(this Text text)
    {
        return new NordazaTextReference(text.CommonBook, text.Chapter, text.Verse);
    }
}
