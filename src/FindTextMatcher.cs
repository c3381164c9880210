using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.Text;

/// <summary>
/// The find feature's matcher: finds the search text in a document's text line by line, with the
/// dialog's options (match case, whole words, regular expression), and gives each match its
/// 0-based column, the text found, the whole word around it and the replacement text. Matches in
/// comments or string literals can be skipped, or only those in strings kept.
/// </summary>
internal sealed class FindTextMatcher
{
    private static readonly Regex LineBreak = new Regex("\r\n|\r|\n");

    private readonly Regex regex;
    private readonly string replacement;
    private readonly bool useRegex;

    /// <summary>
    /// An invalid regular expression throws ArgumentException.
    /// </summary>
    public FindTextMatcher(string findText, string replaceText, bool matchCase, bool wholeWords, bool useRegex)
    {
        if (string.IsNullOrEmpty(findText))
            throw new ArgumentException("The search text is empty.", "findText");
        this.useRegex = useRegex;
        replacement = replaceText ?? string.Empty;
        string pattern = useRegex ? findText : Regex.Escape(findText);
        if (wholeWords)
            pattern = string.Format(@"(?<![\w]){0}(?![\w])", "(?:" + pattern + ")");
        regex = new Regex(pattern, GetRegexOptions(matchCase));
    }

    internal static RegexOptions GetRegexOptions(bool matchCase)
    {
        return matchCase ? RegexOptions.CultureInvariant : RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;
    }

    public Regex GetRegex()
    {
        return regex;
    }

    public static string[] SplitLines(string text)
    {
        return LineBreak.Split(text ?? string.Empty);
    }

    /// <summary>
    /// The matches of the text, grouped by line in line order; lines without a match are left out.
    /// skip, when given, tells for a text offset whether a match starting there is passed over.
    /// </summary>
    public List<LineMatches> FindInText(string text, Func<int, bool> skip)
    {
        List<LineMatches> result = new List<LineMatches>();
        string[] lines = SplitLines(text);
        int lineStart = 0;
        Match lineBreak = LineBreak.Match(text ?? string.Empty);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            LineMatches found = null;
            foreach (Match match in regex.Matches(line))
            {
                // Empty matches (such as ^ or \b alone) mark nothing.
                if (match.Length == 0)
                    continue;
                if (skip != null && skip(lineStart + match.Index))
                    continue;
                if (found == null)
                    found = new LineMatches(i, lineStart, line, ContextLine(lines, i - 2), ContextLine(lines, i - 1), ContextLine(lines, i + 1), ContextLine(lines, i + 2));
                found.Matches.Add(new TextMatch(match.Index, match.Value, line.ExtractRange(match.Index, match.Length),
                    useRegex ? match.Result(replacement) : replacement));
            }
            if (found != null)
                result.Add(found);

            // The next line starts after this line's break, whatever its length.
            if (lineBreak.Success)
            {
                lineStart = lineBreak.Index + lineBreak.Length;
                lineBreak = lineBreak.NextMatch();
            }
        }
        return result;
    }

    /// <summary>
    /// A file's text and its encoding, from one read, as the editor opens the file: the encoding its
    /// byte order mark names; without one, UTF-8 when its bytes are UTF-8, else the system's default
    /// code page.
    /// </summary>
    public static string ReadFile(string fileName, out Encoding encoding)
    {
        byte[] bytes = File.ReadAllBytes(fileName);
        UTF8Encoding utf8 = new UTF8Encoding(false, true);
        using (StreamReader reader = new StreamReader(new MemoryStream(bytes), utf8, true))
        {
            try
            {
                // Peek reads the start, where the reader finds a byte order mark. Without one the
                // bytes are decoded at once, since the reader drops an incomplete sequence at the
                // very end where a whole decode raises it.
                reader.Peek();
                encoding = reader.CurrentEncoding;
                return encoding == utf8 ? utf8.GetString(bytes) : reader.ReadToEnd();
            }
            catch (DecoderFallbackException)
            {
                encoding = Encoding.Default;
                return encoding.GetString(bytes);
            }
        }
    }

    /// <summary>
    /// Writes the replacements of one document's matches (found in text) in one edit: into the
    /// buffer of its open view, else into the file, in the encoding ReadFile gave it. Each
    /// replacement takes the place of its match.
    /// </summary>
    public static void ApplyReplacements(List<LineMatches> lines, string text, ITextBuffer buffer, string fileName, Encoding encoding)
    {
        if (buffer != null)
        {
            using (ITextEdit edit = buffer.CreateEdit())
            {
                foreach (LineMatches line in lines)
                    foreach (TextMatch match in line.Matches)
                        edit.Replace(line.LineStart + match.Column, match.Text.Length, match.Replacement);
                edit.Apply();
            }
            return;
        }
        StringBuilder replaced = new StringBuilder(text.Length);
        int copied = 0;
        foreach (LineMatches line in lines)
        {
            foreach (TextMatch match in line.Matches)
            {
                replaced.Append(text, copied, line.LineStart + match.Column - copied).Append(match.Replacement);
                copied = line.LineStart + match.Column + match.Text.Length;
            }
        }
        replaced.Append(text, copied, text.Length - copied);
        File.WriteAllText(fileName, replaced.ToString(), encoding);
    }

    private static string ContextLine(string[] lines, int index)
    {
        return index >= 0 && index < lines.Length ? lines[index] : null;
    }
}

/// <summary>
/// The matches on one line, with the two lines above and below (null beyond the text).
/// </summary>
internal sealed class LineMatches
{
    public LineMatches(int lineIndex, int lineStart, string line, string above2, string above1, string below1, string below2)
    {
        LineIndex = lineIndex;
        LineStart = lineStart;
        Line = line;
        Above2 = above2;
        Above1 = above1;
        Below1 = below1;
        Below2 = below2;
        Matches = new List<TextMatch>();
    }

    /// <summary>
    /// 0-based line number.
    /// </summary>
    public int LineIndex { get; private set; }
    /// <summary>
    /// Offset of the line in the text.
    /// </summary>
    public int LineStart { get; private set; }
    public string Line { get; private set; }
    public string Above2 { get; private set; }
    public string Above1 { get; private set; }
    public string Below1 { get; private set; }
    public string Below2 { get; private set; }
    public List<TextMatch> Matches { get; private set; }
}

/// <summary>
/// One match: its 0-based column in the line, the text found, the whole word around it and the
/// text that replaces it.
/// </summary>
internal sealed class TextMatch
{
    public TextMatch(int column, string text, string word, string replacement)
    {
        Column = column;
        Text = text;
        Word = word;
        Replacement = replacement;
    }

    public int Column { get; private set; }
    public string Text { get; private set; }
    public string Word { get; private set; }
    public string Replacement { get; private set; }
}
