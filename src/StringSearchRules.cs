using System;
using System.IO;

/// <summary>
/// Rules of a Strings Review run: the order of the result files and the selection scope's
/// EnvDTE offsets.
/// </summary>
internal static class StringSearchRules
{
    internal static int CompareFileNames(string x, string y)
    {
        int result = String.Compare(NameOnly(x), NameOnly(y), StringComparison.OrdinalIgnoreCase);
        if (result != 0)
        {
            return result;
        }
        return String.Compare(x ?? String.Empty, y ?? String.Empty, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The text position of an EnvDTE offset, which is 1-based and counts a line break ("\r\n"
    /// included) as one character: the first position at or past it, at most the text's length.
    /// </summary>
    internal static int ToTextPosition(string text, int dteOffset)
    {
        int position = 0;
        int pairs = 0;
        while (position < text.Length && position - pairs + 1 < dteOffset)
        {
            if (position > 0 && text[position] == '\n' && text[position - 1] == '\r')
            {
                pairs++;
            }
            position++;
        }
        return position;
    }

    private static string NameOnly(string path)
    {
        if (String.IsNullOrEmpty(path))
        {
            return String.Empty;
        }
        return Path.GetFileNameWithoutExtension(path);
    }
}
