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
    /// Whether a text position lies in the range [start, end) of EnvDTE offsets, which are 1-based
    /// and count a line break ("\r\n" included) as one character.
    /// </summary>
    internal static bool IsInDteRange(string text, int position, int start, int end)
    {
        int offset = ToDteOffset(text, position);
        return offset >= start && offset < end;
    }

    internal static int ToDteOffset(string text, int position)
    {
        int pairs = 0;
        for (int i = 1; i < position && i < text.Length; i++)
        {
            if (text[i] == '\n' && text[i - 1] == '\r')
            {
                pairs++;
            }
        }
        return position - pairs + 1;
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
