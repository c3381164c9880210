using System;
using System.IO;

using App.CodeMap;

using EnvDTE;

internal sealed partial class StringSearch
{
    /// <summary>
    /// A review for the given pane. Closing the solution empties the pane's results.
    /// </summary>
    public StringSearch(StringsReviewPane pane)
    {
        Pan_Set(pane);

        // Extensions, in lower case without the dot, of the languages Roslyn parses here.
        _lstExtLanguage = new String[] { "cs", "vb" };

        try
        {
            // The events object is kept in a field: the COM source stops raising once it is
            // collected.
            _solutionEvents = PackageServices.GetDte().Events.SolutionEvents;
            _solutionEvents.AfterClosing += CleanUp;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Orders files by name without extension, ignoring case; equal names are ordered by the
    /// whole path, so A.cs comes before A.Designer.cs and b.cs.
    /// </summary>
    private static int CompareByFileNameNoExtension(ResultHeader x, ResultHeader y)
    {
        return StringSearchRules.CompareFileNames(x.ProjectItemFileName, y.ProjectItemFileName);
    }
}
