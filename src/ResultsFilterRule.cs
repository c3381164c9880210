using System;

/// <summary>
/// The find results filter's rule for one match, by its category (the whole word it lies in):
/// an inclusion keeps only the matches whose category equals it; an exclusion text holds terms
/// separated by spaces, ';' or ',' and hides the matches whose category equals one of them. Both
/// compare case-sensitively.
/// </summary>
internal static class ResultsFilterRule
{
    internal static string[] SplitExclusions(string exclude)
    {
        return exclude.Split(new string[] { " ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
    }

    internal static bool IsIncluded(string category, string include)
    {
        return include.Equals(category);
    }

    internal static bool IsExcluded(string category, string[] exclusions)
    {
        return Array.IndexOf(exclusions, category) >= 0;
    }
}
