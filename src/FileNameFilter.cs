/*
 * Reports whether the file behind a text view matches any mask in a semicolon-separated list, with
 * AssemblyInfo.cs and AssemblyInfo.vb always counted as matching.
 */
using System;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Determines if a file name matches a semicolon separated list of file masks.
/// </summary>
internal static class FileNameFilter
{
  #region Instance methods

  internal static bool IsFileExcluded(IWpfTextViewHost view, string filterList)
  {
    var result = false;
    // Any exception ends the check and returns the result reached so far.
    try
    {
      var docName = TextViewHelpers.GetFileName(view.TextView.TextBuffer);
      if (docName.Length > 0 && !String.IsNullOrEmpty(filterList))
      {
        var filters = filterList.Split(';');
        if (filters.GetLength(0) > 0)
        {
          foreach (var mask in filters)
          {
            // Turns wildcards into regex, so '*.g.cs' becomes '.*.g.cs'; every other character
            // keeps its regex meaning, and the pattern is unanchored, so a match anywhere in the
            // name counts.
            var maskExpression = mask.Replace("*", ".*").Replace('?', '.');
            if (maskExpression.Trim().Length == 0)
              continue;
            if (System.Text.RegularExpressions.Regex.IsMatch(docName, maskExpression.Trim(),
                                                             System.Text.RegularExpressions.RegexOptions.
                                                               IgnoreCase))
            {
              result = true;
              break;
            }
          }
        }
      }
      if (!result)
      {
        // AssemblyInfo files always match
        if (docName.Equals("assemblyinfo.cs", StringComparison.InvariantCultureIgnoreCase)
            || docName.Equals("assemblyinfo.vb", StringComparison.InvariantCultureIgnoreCase))
          result = true;
      }
    }
    catch
    {
    }
    return result;
  }

  #endregion
}
