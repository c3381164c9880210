/*
 * Static helpers, mostly extension methods, for strings, DTE edit points and WPF or Forms views:
 * truncation, line splitting, dedent, word-aligned range extraction, wildcard-to-regex conversion,
 * resource loading, timer restarts, DPI and text measurement, and debug logging. Comment detection
 * is a chain: IsCommentAtPoint checks line starts, then IsCommentStart, which uses
 * IsInsideQuotedString's quote-parity test, and for C# finally IsBetween_CS_Comments, which scans
 * back up to 30 lines for an open block comment. The only shared state is WORD_DELIMITERS, read by
 * GetWord for ExtractRange.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using Forms = System.Windows.Forms;

using EnvDTE;

using Microsoft.VisualStudio.Text.Editor;

internal static class TextHelpers
{
    private static Char[] WORD_DELIMITERS = { ' ', ',', '.', ';', '"', '\'', '(', ')', '{', '}', '[', ']', '=', '+', '-', '*', '/', '!', '?', '|', '&', '\\', '\t', '<', '>' };

    /// <summary>
    /// With the ellipsis, room for "..." is taken from maxLength, so Truncate("abcdefgh", 6, true)
    /// keeps "abc" and returns "abc...". At maxLength 3 or less no room is taken, so the result
    /// with "..." is longer than maxLength.
    /// </summary>
    public static String Truncate(this String text, Int32 maxLength, Boolean hasEllips)
    {
        // Ellipsis is 3 characters.
        if (hasEllips && maxLength > 3)
            maxLength -= 3;

        // Shorter than maxLength, no ellipsis needed.
        if (text.Length <= maxLength)
            return (text);

        return text.Substring(0, maxLength) + (hasEllips ? "..." : String.Empty);
    }

    public static String[] SplitLines(this String text, StringSplitOptions sso)
    {
        // "\r\n" comes first so a CRLF splits once rather than leaving an empty piece; a lone "\r"
        // is not a separator.
        return text.Split(new[] { "\r\n", "\n" }, sso);
    }

    /// <summary>
    /// Single-line text is only trimmed. Otherwise one leading character is cut from every
    /// non-empty line per pass for as long as every non-blank line starts with whitespace, and the
    /// lines are joined with "\n". For "  a\n    b" the passes give " a /   b", then "a /   b",
    /// then stop, giving "a\n  b". Whitespace-only lines also lose a character each pass, and text
    /// with only blank lines stops after the first check.
    /// </summary>
    public static String Dedent(this String text)
    {
        String[] arrayOfString = SplitLines(text, StringSplitOptions.None);
        if (arrayOfString.GetLength(0) <= 1)
        {
            return text.Trim();
        }

        Boolean hasTab = true;
        do
        {
            Boolean hasContent = false;
            for (int i = 0; i < arrayOfString.GetLength(0); i++)
            {
                if (arrayOfString[i].Trim().Length <= 0)
                {
                    continue;
                }

                hasContent = true;
                // The loop breaks at the first non-blank line without leading whitespace, so
                // hasTab is true only when every non-blank line is indented.
                hasTab = arrayOfString[i].Length != arrayOfString[i].TrimStart().Length;
                if (!hasTab)
                {
                    break;
                }
            }
            if (!hasContent)
            {
                break;
            }
            if (hasTab)
            {
                for (int i = 0; i < arrayOfString.GetLength(0); i++)
                {
                    if (arrayOfString[i].Length > 0)
                    {
                        arrayOfString[i] = arrayOfString[i].Substring(1);
                    }
                }
            }
        }
        while (hasTab);

        StringBuilder stringBuilder = new StringBuilder();
        for (int j = 0; j < arrayOfString.GetLength(0); j++)
        {
            stringBuilder.Append(arrayOfString[j]);
            if (j < arrayOfString.GetLength(0) - 1)
            {
                stringBuilder.Append('\n');
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Widens the range to whole words: the start index is moved back to the start of its word and
    /// the last character forward to the end of its word. For "foo.barBaz qux" with startIndex 5
    /// and count 2, both ends resolve to 4..10 and "barBaz" is returned. Null text, a range past
    /// the end, or an end character on a delimiter gives an empty string.
    /// </summary>
    public static String ExtractRange(this String text, Int32 startIndex, Int32 count)
    {
        if (text == null || startIndex + count > text.Length)
        {
            return String.Empty;
        }

        int fromIndex;
        int toIndex;

        GetWord(text, startIndex, out fromIndex, out toIndex);

        int fromIndex2;
        int toIndex2;

        GetWord(text, startIndex + count - 1, out fromIndex2, out toIndex2);

        return fromIndex >= 0 && toIndex2 > fromIndex ? text.Substring(fromIndex, toIndex2 - fromIndex) : String.Empty;
    }

    private static void GetWord(String text, int start, out int startIndex, out int endIndex)
    {
        // The next delimiter at or after start ends the word; with none, the word runs to the end
        // of the text.
        int _fromIndex = text.IndexOfAny(WORD_DELIMITERS, start);
        if (_fromIndex == -1)
        {
            _fromIndex = text.Length;
        }
        int _toIndex = text.LastIndexOfAny(WORD_DELIMITERS, start);
        startIndex = endIndex = -1;
        // If the character at start is itself a delimiter, both searches return start, so the
        // outputs stay -1.
        if (_fromIndex > _toIndex)
        {
            startIndex = _toIndex + 1;
            endIndex = startIndex + _fromIndex - _toIndex - 1;
        }
    }

    /// <summary>
    /// nPos is a one-based column, so the nPos - 1 characters before it are examined. For `x = "ab`
    /// with nPos 7, the text `x = "a` holds one quote, so the result is true. Escaped quotes count
    /// like any other quote.
    /// </summary>
    public static Boolean IsInsideQuotedString(this String text, Int32 nPos)
    {
        int length = nPos - 1;

        if (length <= 1)
            return false;

        if (length > text.Length)
            length = text.Length;

        // The quote count covers the trimmed text before nPos; an odd number of quotes counts as
        // being inside a string.
        text = text.Substring(0, length).TrimStart(' ', '\t');
        bool result = false;

        if (text.Length > 0)
        {
            result = (from sim in text
                      where sim == '\"'
                      select sim).Count() % 2 == 1;
        }

        return result;
    }

    public static Boolean IsInsideStringAtPoint(this EditPoint tp)
    {
        // The current line is passed with the one-based LineCharOffset, which matches the
        // one-based nPos of IsInsideQuotedString.
        String text = tp.GetLines(tp.Line, tp.Line + 1);

        int charOffset = tp.LineCharOffset;

        return text.IsInsideQuotedString(charOffset);
    }

    public static bool IsCommentStart(this String text, Int32 nPos, String strDoubleQuote)
    {
        // Only the first occurrence of the marker is tested, and a marker at index 0 returns false
        // because callers check line starts separately.
        var oct = text.IndexOf(strDoubleQuote);
        if (oct <= 0)
        {
            return false;
        }
        // True when the marker is not inside a string and nPos lies at or after it. Passing oct +
        // 1 makes IsInsideQuotedString count quotes in the oct characters before the marker.
        return !text.IsInsideQuotedString(oct + 1) && !(nPos < oct);
    }

    public static Boolean IsCommentAtPoint(this EditPoint tp, String strProjectItemKind)
    {
        var _strBuffer = tp.GetLines(tp.Line, tp.Line + 1);

        int _nIndent = _strBuffer.Length;
        _strBuffer = _strBuffer.TrimStart(' ', '\t');
        // Indentation is removed from the line and nPos is shifted by the same amount, so
        // positions refer to the trimmed text.
        int _nPos = tp.LineCharOffset - (_nIndent - _strBuffer.Length);

        switch (strProjectItemKind)
        {
            case EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB:

                if (_strBuffer.StartsWith("'"))
                    return true;

                return _strBuffer.IsCommentStart(_nPos, "'");

            case EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp:

                // Trimmed lines of two characters or fewer return false here without checking for
                // an enclosing block comment.
                if (_strBuffer.Length > 2)
                {
                    if (_strBuffer.StartsWith("//")
                        || _strBuffer.StartsWith("/*"))
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }

                if (_strBuffer.IsCommentStart(_nPos, "//"))
                {
                    return true;
                }

                if (_strBuffer.IsCommentStart(_nPos, "/*"))
                {
                    return true;
                }

                return IsBetween_CS_Comments(tp);
            default:
                return false;
        }
    }

    private static Boolean IsBetween_CS_Comments(EditPoint epSearch)
    {
        var epLocalUpSearch = epSearch.CreateEditPoint();
        var epLocalDownSearch = epSearch.CreateEditPoint();

        epLocalDownSearch.StartOfLine();

        epLocalUpSearch.LineUp(Math.Min(epSearch.Line, 30));

        epLocalUpSearch.StartOfLine();

        var objStringBuilder = new StringBuilder();

        objStringBuilder.Append(epLocalUpSearch.GetText(epLocalDownSearch));
        objStringBuilder.Append(epSearch.GetText(epLocalDownSearch));

        var _strBuffer = objStringBuilder.ToString();

        int iOct = _strBuffer.LastIndexOf("/*");

        if (iOct <= 0)
        {
            return false;
        }

        _strBuffer = _strBuffer.Substring(iOct);

        iOct = _strBuffer.IndexOf("*/");

        if (iOct > 0)
        {
            return false;
        }

        return true;
    }

    public static String GetLastSegment(this String str)
    {
        // "A.B.C" gives "C"; text with no dot, or ending in a dot, gives an empty string.
        int iLastCharOct = str.LastIndexOf('.');
        if (iLastCharOct > -1
        && iLastCharOct < str.Length - 1)
        {
            return str.Substring(iLastCharOct + 1);
        }
        return String.Empty;
    }

    public static String ToWildcardRegex(this String str)
    {
        // Regex.Escape turns * and ? into \* and \?, which become .* and .; anchoring makes the
        // match whole-string, so "*.cs" becomes "^.*\.cs$".
        return "^" + Regex.Escape(str).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
    }

    public static ResourceDictionary LoadResourceDictionary(this Uri resourceLocator)
    {
        try
        {
            ResourceDictionary rd = (ResourceDictionary)Application.LoadComponent(resourceLocator);
            // Source is set after loading so the returned dictionary carries the URI it came from;
            // on failure the error is logged and null returned.
            rd.Source = resourceLocator;
            return rd;
        }
        catch (Exception ex)
        {
            DebugLog.LogException("Unable to load resource dictionary", ex);
            return null;
        }
    }

    public static void RestartTimer(this DispatcherTimer myTimer)
    {
        if (myTimer == null)
        {
            return;
        }

        // Stopping before Start makes an enabled timer begin its interval again from zero; a null
        // timer is ignored.
        if (myTimer.IsEnabled)
        {
            myTimer.Stop();
        }

        myTimer.Start();
    }

    public static Double GetDpiScale(this Forms.Control x)
    {
        // 96 DPI is the baseline, so a 144 DPI display gives 1.5.
        return (x.CreateGraphics().DpiX / 96);
    }

    public static Double MeasureTextWidth(String strMeasure, Typeface mySkinTypeface, double fontSize)
    {
        // The width is measured with the current UI culture and left-to-right flow, with no
        // wrapping width.
        FormattedText formattedText = new FormattedText(
            strMeasure,
            CultureInfo.CurrentUICulture,
            FlowDirection.LeftToRight,
            mySkinTypeface,
            fontSize,
            SystemColors.WindowTextBrush);

        return (formattedText.Width);
    }

    public static Double MeasureTextHeight(this TextBlock myTextBox)
    {
        // No maximum width is set, so the height covers wrapped lines only where the text has
        // explicit breaks.
        var formattedText = new FormattedText(myTextBox.Text,
             CultureInfo.CurrentUICulture,
             FlowDirection.LeftToRight,
             new Typeface(myTextBox.FontFamily, myTextBox.FontStyle, myTextBox.FontWeight, myTextBox.FontStretch),
             myTextBox.FontSize,
             SystemColors.WindowTextBrush);

        return (formattedText.Height);
    }

    public static void LogViewState(this IWpfTextView textView)
    {
        // The numeric prefixes 1 to 9 mark which VisualElement property each log line reports.
        DebugLog.LogFormat("1:{0}", new object[] { textView.VisualElement.AllowDrop });
        DebugLog.LogFormat("2:{0}", new object[] { textView.VisualElement.Focusable });
        DebugLog.LogFormat("3:{0}", new object[] { textView.VisualElement.IsArrangeValid });
        DebugLog.LogFormat("4:{0}", new object[] { textView.VisualElement.IsEnabled });
        DebugLog.LogFormat("5:{0}", new object[] { textView.VisualElement.IsFocused });
        DebugLog.LogFormat("6:{0}", new object[] { textView.VisualElement.IsHitTestVisible });
        DebugLog.LogFormat("7:{0}", new object[] { textView.VisualElement.IsInputMethodEnabled });
        DebugLog.LogFormat("8:{0}", new object[] { textView.VisualElement.IsVisible });
        DebugLog.LogFormat("9:{0}", new object[] { textView.VisualElement.Visibility });
    }

    public static void LogTextPrefix(this ITextView textView, int p)
    {
        // Logs the first p characters of the current snapshot, so p must not exceed the snapshot
        // length.
        DebugLog.LogMessage(textView.TextBuffer.CurrentSnapshot.GetText(0, p));
    }
}
