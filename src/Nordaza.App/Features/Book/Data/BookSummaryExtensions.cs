/*
 * Splits an ordered list of book summaries into consecutive groups that share a CommonSection,
 * keeping the input order within and between groups.
 */
namespace Nordaza.App.Features.Book.Data
{
    internal static class BookSummaryExtensions
    {
        public static List<(string CommonSection, string Section, List<BookSummary>)> AsSections(
            this List<BookSummary> orderedSummaries)
        {
            List<(string CommonSection, string Section, List<BookSummary>)> result = [];

            string lastSection = "";
            foreach (BookSummary summary in orderedSummaries)
            {
                // A group starts only when CommonSection differs from the previous item's, so
                // sections A, B, A give three groups, and Section comes from each group's first
                // item.
                if (!lastSection.Equals(summary.CommonSection))
                {
                    lastSection = summary.CommonSection;
                    result.Add((summary.CommonSection, summary.Section, []));
                }

                result.Last().Item3.Add(summary);
            }

            return result;
        }
    }
}
