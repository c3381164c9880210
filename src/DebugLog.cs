/*
 * Writes diagnostic text to two sinks: Trace.WriteLine for ordinary messages and the Win32
 * OutputDebugString call for error and exception text. Every line passes through FormatLine, which
 * adds a level marker and an indent taken from a shared static counter that callers raise and
 * lower around nested output. Typed helpers turn spans, lines, colours, text changes and objects
 * into one formatted string and hand it to LogMessageAt, which writes it line by line; the methods
 * ending in 2 do the same on a new thread for each message. Named timers keep their start tick and
 * last-checkpoint tick in two static dictionaries, so StartTiming, LogIntermediateTiming and
 * EndTiming can report elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SyvoRix.CodeSMART.Helpers;
using Microsoft.VisualStudio.Text;

internal sealed class DebugLog
{
    /// <summary>
    /// Imports the Win32 call that sends a string to an attached debugger or debug viewer;
    /// CharSet.Unicode binds it to the wide-character form.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "OutputDebugString", CharSet = CharSet.Unicode)]
    private static extern void OutputDebugString(string message);

    /// <summary>
    /// Current nesting depth, kept in 0..10 by IncreaseIndent and DecreaseIndent; FormatLine turns
    /// each level into four spaces. Several methods also bump it directly for one call and restore
    /// it afterwards.
    /// </summary>
    private static int _identLevel = 0;
    /// <summary>
    /// Start tick of each running timer, keyed by the name given to StartTiming; EndTiming removes
    /// the entry.
    /// </summary>
    private static Dictionary<string, long> startTimes = new Dictionary<string, long>();
    /// <summary>
    /// Tick of the latest LogIntermediateTiming checkpoint per timer name; an absent entry reads as
    /// 0, which the timing methods treat as no checkpoint yet.
    /// </summary>
    private static Dictionary<string, long> lastWriteTimes = new Dictionary<string, long>();

    public static void IncreaseIndent()
    {
        // The counter is clamped rather than rejected, so calls past 10 are absorbed and the next
        // DecreaseIndent lowers it to 9 straight away.
        _identLevel++;
        if (_identLevel > 10)
            _identLevel = 10; // Just to avoid the entire log window to be filled with whitespace
    }

    public static void DecreaseIndent()
    {
        // Clamped at zero, so an unmatched DecreaseIndent leaves no debt: from 0, two decreases
        // and one increase give 1.
        _identLevel--;
        if (_identLevel < 0)
            _identLevel = 0;
    }

    private static string FormatLine(LogLevel level, string s)
    {
        // Builds '^', the numeric value of the level, a space, four spaces per indent level, then
        // the text; with indent 2 the text 'abc' follows eight spaces.
        return string.Format("{0}{1} {2}{3}", "^", (int)level, new string(' ', _identLevel * 4), s);
    }

    private static void TraceLine(LogLevel level, string s)
    {
        // Ordinary messages go through System.Diagnostics.Trace, so they reach whichever trace
        // listeners are configured.
        Trace.WriteLine(FormatLine(level, s));
    }

    private static void WriteDebugLine(LogLevel level, string s)
    {
        // Newline characters are removed because each call writes one line; this also drops the
        // '\n' that LogStackTraceLines leaves at the start of each piece after splitting on '\r'.
        OutputDebugString(FormatLine(level, s.Replace("\n", "")));
    }

    public static void LogMessage(string str)
    {
        DebugLog.LogMessageAt(LogLevel.Default, str);
    }

    public static void LogMessageAt(LogLevel level, string str)
    {
        // An empty string is replaced by a single marker line followed by a flush of the trace
        // listeners.
        if (str.Length == 0)
        {
            TraceLine(level, "EMPTY LOG STRING, stack trace is:");
            FlushLog();
        }
        else
        {
            // Each '\n'-separated part gets its own prefix and indent; with a "\r\n" ending the
            // '\r' stays on the part and is written as is.
            foreach (string s in str.Split('\n'))
            {
                TraceLine(level, s);
            }
        }
    }

    /// <summary>
    /// Same splitting as LogMessageAt but written through OutputDebugString; for an empty string
    /// the marker is followed by the current call stack from LogStackTraceLines.
    /// </summary>
    private static void WriteDebugLines(LogLevel level, string str)
    {
        if (str.Length == 0)
        {
            WriteDebugLine(level, "EMPTY LOG STRING, stack trace is:");
            LogStackTraceLines();
        }
        else
        {
            foreach (string s in str.Split('\n'))
            {
                WriteDebugLine(level, s);
            }
        }
    }

    public static void LogBuilder(StringBuilder sb)
    {
        DebugLog.LogBuilder(LogLevel.Default, sb);
    }

    public static void LogBuilder(LogLevel level, StringBuilder sb)
    {
        // A StringBuilder is logged synchronously only through LogBuilder; the
        // LogMessage(StringBuilder) overload goes through LogAsync instead.
        LogMessageAt(level, sb.ToString());
    }

    public static void LogRectangle(Rectangle r)
    {
        // Only width and height of the WPF Rectangle are written.
        DebugLog.LogFormat("W:{0} H:{1}", r.Width, r.Height);
    }

    public static void LogObject(Object arbitary)
    {
        DebugLog.LogObject(LogLevel.Default, arbitary);
    }

    public static void LogObject(LogLevel level, Object arbitary)
    {
        // arbitary must not be null, since ToString is called on it.
        LogMessageAt(level, arbitary.ToString());
    }

    public static void LogTextChange(ITextChange change)
    {
        // Delta is the new length minus the old length; old and new text go in unquoted, so a
        // multi-line change is spread over several log lines by LogMessageAt.
        DebugLog.LogFormat(LogLevel.Default, "TextChange Delta:{0} LineCountDelta:{1}, OldText:{2}, NewText:{3}",
            change.Delta, change.LineCountDelta, change.OldText, change.NewText);
    }

    public static void LogTextChange(LogLevel level, ITextChange change)
    {
        DebugLog.LogFormat(level, "TextChange Delta:{0} LineCountDelta:{1}, OldText:{2}, NewText:{3}",
            change.Delta, change.LineCountDelta, change.OldText, change.NewText);
    }

    public static void LogConditional(bool condition, string message)
    {
        DebugLog.LogConditional(LogLevel.Default, condition, message);
    }

    public static void LogConditional(LogLevel level, bool condition, string message)
    {
        // Raises the indent by one for just this message so it appears nested under the preceding
        // output, then restores it.
        _identLevel++;
        LogMessageAt(level, message);
        _identLevel--;
    }

    public static void LogFormat(string fmt, params object[] args)
    {
        DebugLog.LogFormat(LogLevel.Default, fmt, args);
    }

    public static void LogFormat(LogLevel level, string fmt, params object[] args)
    {
        // string.Format throws a FormatException when fmt refers to more arguments than args
        // holds; nothing here catches it.
        LogMessageAt(level, string.Format(fmt, args));
    }

    public static void LogConditionalFormat(bool condition, string fmt, params object[] args)
    {
        DebugLog.LogFormat(LogLevel.Default, fmt, args);
    }

    public static void LogConditionalFormat(LogLevel level, bool condition, string fmt, params object[] args)
    {
        _identLevel++;
        LogMessageAt(level, string.Format(fmt, args));
        _identLevel--;
    }

    public static void LogTrackingSpan(ITrackingSpan span, string prefix)
    {
        DebugLog.LogTrackingSpan(LogLevel.Default, span, prefix);
    }

    public static void LogTrackingSpan(LogLevel level, ITrackingSpan span, string prefix)
    {
        // Resolves the tracking span against the buffer's current snapshot, so the logged
        // positions and text are those of the latest version rather than the version the span was
        // created on.
        SnapshotSpan newspan = span.GetSpan(span.TextBuffer.CurrentSnapshot);
        DebugLog.LogSnapshotSpan(level, newspan, prefix);
    }

    public static void LogSpan(Span span)
    {
        DebugLog.LogSpan(LogLevel.Default, span);
    }

    public static void LogSpan(LogLevel level, Span span)
    {
        // An empty prefix still becomes a single space through EnsureTrailingSpace, so the line
        // starts with a space.
        DebugLog.LogSpan(level, span, string.Empty);
    }

    public static void LogSpan(Span span, string prefix)
    {
        DebugLog.LogSpan(LogLevel.Default, span, prefix);
    }

    public static void LogSpan(LogLevel level, Span span, string prefix)
    {
        // The prefix is argument {3} but placed first; Span(5, 7) with prefix 'at' gives 'at 5->12
        // (7 chars)'.
        DebugLog.LogFormat(level, "{3}{0}->{1} ({2} chars)", span.Start, span.End, span.Length, EnsureTrailingSpace(prefix));
    }

    public static void LogSnapshotSpan(SnapshotSpan span, string prefix)
    {
        DebugLog.LogSnapshotSpan(LogLevel.Default, span, prefix);
    }

    public static void LogSnapshotSpan(LogLevel level, SnapshotSpan span, string prefix)
    {
        // GetText copies the spanned characters into the message; text with newlines spreads over
        // several log lines.
        DebugLog.LogFormat(level, "{4}{0}->{1} '{2}' ({3} chars)",
            span.Start.Position, span.End.Position, span.GetText(), span.Length, EnsureTrailingSpace(prefix));
    }

    public static void LogSnapshotSpanFormat(SnapshotSpan span, string prefix, params object[] args)
    {
        DebugLog.LogSnapshotSpanFormat(LogLevel.Default, span, prefix, args);
    }

    public static void LogSnapshotSpanFormat(LogLevel level, SnapshotSpan span, string prefix, params object[] args)
    {
        // Here prefix is a format string filled from args and appended after the span details,
        // whereas LogSnapshotSpan puts it first.
        DebugLog.LogFormat(level, "{0}->{1} '{2}' ({3} chars) {4}",
            span.Start.Position, span.End.Position, span.GetText(), span.Length, string.Format(prefix, args));
    }

    public static void LogSnapshotSpan(SnapshotSpan span)
    {
        DebugLog.LogSnapshotSpan(LogLevel.Default, span);
    }

    public static void LogSnapshotSpan(LogLevel level, SnapshotSpan span)
    {
        DebugLog.LogSnapshotSpan(level, span, string.Empty);
    }

    public static void LogLine(Line a)
    {
        DebugLog.LogLine(LogLevel.Default, a);
    }

    public static void LogLine(LogLevel level, Line a)
    {
        DebugLog.LogLine(level, a, string.Empty);
    }

    public static void LogLine(Line a, string prefix)
    {
        DebugLog.LogLine(LogLevel.Default, a, prefix);
    }

    public static void LogLine(LogLevel level, Line a, string prefix)
    {
        DebugLog.LogFormat("{4}({0}, {1}) -> ({2}, {3})", a.X1, a.Y1, a.X2, a.Y2, EnsureTrailingSpace(prefix));
    }

    public static void LogColor(Color color)
    {
        DebugLog.LogColor(LogLevel.Default, color);
    }

    public static void LogColor(LogLevel level, Color color)
    {
        DebugLog.LogColor(level, color, string.Empty);
    }

    public static void LogColor(Color color, string prefix)
    {
        DebugLog.LogColor(LogLevel.Default, color, prefix);
    }

    public static void LogColor(LogLevel level, Color color, string prefix)
    {
        // Channels are the 0..255 byte values of the WPF Color, alpha last.
        DebugLog.LogFormat(level, "{4} R:{0} G:{1} B:{2} A:{3}", color.R, color.G, color.B, color.A, EnsureTrailingSpace(prefix));
    }

    public static void LogAsync(string str)
    {
        // Each call starts a new thread that runs LogMessage once and nothing waits for it, so
        // messages from several calls can appear in any order.
        Thread workerThread = new Thread(new ThreadStart(delegate() { LogMessage(str); }));
        workerThread.Start();
    }

    /// <summary>
    /// With a StringBuilder or a non-string object, overload resolution picks these asynchronous
    /// versions, whereas a string argument picks the synchronous LogMessage(string).
    /// </summary>
    public static void LogMessage(StringBuilder sb)
    {
        LogAsync((sb.ToString()));
    }

    public static void LogMessage(Object arbitary)
    {
        LogAsync((arbitary.ToString()));
    }
    /// <summary>
    /// The methods ending in 2 mirror the ones above but always use the default level and write
    /// through LogAsync.
    /// </summary>
    public static void LogTextChange2(ITextChange change)
    {
        LogFormat2("TextChange Delta:{0} LineCountDelta:{1}, OldText:{2}, NewText:{3}",
            change.Delta, change.LineCountDelta, change.OldText, change.NewText);
    }

    public static void LogConditional2(bool condition, string message)
    {
        _identLevel++;
        LogAsync(message);
        _identLevel--;
    }

    public static void LogFormat2(string fmt, params object[] args)
    {
        LogAsync(string.Format(fmt, args));
    }

    public static void LogConditionalFormat2(bool condition, string fmt, params object[] args)
    {
        _identLevel++;
        LogAsync(string.Format(fmt, args));
        _identLevel--;
    }

    public static void LogTrackingSpan2(ITrackingSpan span, string prefix)
    {
        SnapshotSpan newspan = span.GetSpan(span.TextBuffer.CurrentSnapshot);
        LogSnapshotSpan2(newspan, prefix);
    }

    public static void LogSpan2(Span span, string prefix)
    {
        LogFormat2("{3}{0}->{1} ({2} chars)", span.Start, span.End, span.Length, EnsureTrailingSpace(prefix));
    }

    public static void LogSpan2(Span span)
    {
        LogSpan2(span, string.Empty);
    }

    public static void LogSnapshotSpan2(SnapshotSpan span, string prefix)
    {
        LogFormat2("{4}{0}->{1} '{2}' ({3} chars)",
            span.Start.Position, span.End.Position, span.GetText(), span.Length, EnsureTrailingSpace(prefix));
    }

    public static void LogSnapshotSpanFormat2(SnapshotSpan span, string prefix, params object[] args)
    {
        LogFormat2("{0}->{1} '{2}' ({3} chars) {4}",
            span.Start.Position, span.End.Position, span.GetText(), span.Length, string.Format(prefix, args));
    }

    public static void LogSnapshotSpan2(SnapshotSpan span)
    {
        LogSnapshotSpan2(span, string.Empty);
    }

    public static void LogLine2(Line a, string prefix)
    {
        LogFormat2("{4}({0}, {1}) -> ({2}, {3})", a.X1, a.Y1, a.X2, a.Y2, EnsureTrailingSpace(prefix));
    }

    public static void LogLine2(Line a)
    {
        LogLine2(a, string.Empty);
    }

    /// <summary>
    /// Appends one space unless the text already ends with one: 'Pos' becomes 'Pos ', 'Pos ' is
    /// unchanged and an empty string becomes ' '. A null argument throws, so callers pass
    /// string.Empty for no prefix.
    /// </summary>
    private static string EnsureTrailingSpace(string s)
    {
        if (!s.EndsWith(" "))
            s = string.Format("{0} ", s);
        return s;
    }

    //Quick log with function name from callstack
    public static void LogCallerName()
    {
        // Frame 1 skips LogCallerName itself, so the single-frame trace holds the method that
        // called it and GetFrame(0) is that caller.
        StackTrace stackTrace = new StackTrace(new StackFrame(1));
        DebugLog.LogMessage(stackTrace.GetFrame(0).GetMethod().Name);
    }

    public static void LogCaller(string s)
    {
        StackTrace stackTrace = new StackTrace(new StackFrame(1));
        DebugLog.LogFormat(stackTrace.GetFrame(0).GetMethod().Name, s);
    }

    public static void LogCaller(object o)
    {
        StackTrace stackTrace = new StackTrace(new StackFrame(1));
        DebugLog.LogFormat(stackTrace.GetFrame(0).GetMethod().Name, o.ToString());
    }

    public static void LogCallerFormat(string fmt, params object[] args)
    {
        StackTrace stackTrace = new StackTrace(new StackFrame(1));
        DebugLog.LogFormat(stackTrace.GetFrame(0).GetMethod().Name, String.Format(fmt, args));
    }

    public static void LogThreadId()
    {
        LogFormat("Thread id: {0}", Thread.CurrentThread.ManagedThreadId);
    }

    public static void LogThreadMessage(string str)
    {
        LogFormat("{1} (thread id: {0})", Thread.CurrentThread.ManagedThreadId, EnsureTrailingSpace(str));
    }

    private static void WriteSeparator()
    {
        LogMessage("----------------------------------------------------------------");
    }

    public static void LogError(string message)
    {
        try
        {
            // A null or empty message is logged as '(no description)'.
            string description = string.IsNullOrEmpty(message) ? "(no description)" : message;

            // The separators are written through LogMessage and so reach the Trace listeners,
            // while the message between them goes to OutputDebugString at Error level.
            WriteSeparator();
            WriteDebugLines(LogLevel.Error, string.Format("[ERR] {0}", description));
            WriteSeparator();
        }
        catch (Exception e)
        {
            // Any failure while logging is shown in a modal message box instead of being rethrown,
            // so the caller's own error path continues.
            MessageBox.Show("Exception in exception handler " + e.Message);
        }
    }

    public static void LogException(Exception ex)
    {
        // Passing null as the message makes it appear as '(no description)'.
        LogException(null, ex);
    }


    public static void LogExceptionMessage(string message)
    {
        // Without an exception only the '[EXC]' line with the message is written.
        LogException(message, null);
    }
    public static void LogExceptionFormat(string message, Exception ex, params object[] args)
    {
        LogException(string.Format(message, args), ex);
    }
    public static void LogException(string message, Exception ex)
    {
        try
        {
            string description = string.IsNullOrEmpty(message) ? "(no description)" : message;

            WriteSeparator();
            if (ex != null)
                WriteDebugLines(LogLevel.Error, string.Format("[EXC] {0}\n{1}\n{2}", description, ex.Message, ex.StackTrace));
            else
                WriteDebugLines(LogLevel.Error, string.Format("[EXC] {0}", description));
            WriteSeparator();

            // Inner exceptions are logged recursively, each one indent level deeper under the
            // description 'Inner exception'; after each nested call the indent returns to its
            // earlier value.
            if (ex != null && ex.InnerException != null)
            {
                _identLevel++;
                DebugLog.LogException("Inner exception", ex.InnerException);
                _identLevel--;
            }
        }
        catch (Exception e)
        {
            MessageBox.Show("Exception in exception handler " + e.Message);
        }
    }

    public static void StartTiming(string name)
    {
        StartTiming(name, "");
    }
    public static void StartTiming(string name, string description)
    {
        // Restarting a name discards its old start and checkpoint, so StartTiming can be called
        // again without ending the timer first.
        if (startTimes.ContainsKey(name))
            startTimes.Remove(name);
        if (lastWriteTimes.ContainsKey(name))
            lastWriteTimes.Remove(name);

        // Ticks from HiResDateTime.UtcNow; every elapsed figure here subtracts one reading of this
        // clock from a later one.
        long startTime = HiResDateTime.UtcNow.Ticks;
        startTimes.Add(name, startTime);

        if (description == null)
            description = String.Empty;

        DebugLog.LogFormat("Timing [{0}] (start) {1}", name, description);
    }

    public static void LogIntermediateTiming(string name, string description)
    {
        // Unknown timer names and empty descriptions are ignored: nothing is logged and no
        // checkpoint is recorded.
        if (!startTimes.ContainsKey(name))
            return;
        if (string.IsNullOrEmpty(description))
            return;

        long startTime;
        startTimes.TryGetValue(name, out startTime);

        long lastWriteTime = 0;
        lastWriteTimes.TryGetValue(name, out lastWriteTime);
        string sinceLastIntermediate = "";
        // A stored tick count is positive, so 0 from TryGetValue means no earlier checkpoint and
        // the 'since last intermediate' part is left out.
        if (lastWriteTime > 0)
        {
            double millisecondssinceLastIntermediate = getHowManyMillisecondsOffsetFrom(lastWriteTime);
            sinceLastIntermediate = string.Format(", since last intermediate: {0}", millisecondssinceLastIntermediate);
            lastWriteTimes.Remove(name);
        }
        // The checkpoint is replaced only after the gap has been measured, so the next call
        // reports the interval from this one.
        lastWriteTimes.Add(name, HiResDateTime.UtcNow.Ticks);

        DebugLog.LogFormat("Timing [{0}] {1}, it took: {2} ms so far{3}",
            name, description, getHowManyMillisecondsOffsetFrom(startTime), sinceLastIntermediate);
    }

    public static void EndTiming(string name)
    {
        EndTiming(name, "");
    }
    public static void EndTiming(string name, string description)
    {
        if (!startTimes.ContainsKey(name))
            return;

        long startTime;
        startTimes.TryGetValue(name, out startTime);
        // The start entry is removed, so a second EndTiming for the same name returns silently.
        startTimes.Remove(name);

        long lastWriteTime = 0;
        lastWriteTimes.TryGetValue(name, out lastWriteTime);
        string sinceLastIntermediate = "";
        // The checkpoint entry is kept here; the next StartTiming of this name removes it.
        if (lastWriteTime > 0)
        {
            double millisecondssinceLastIntermediate = getHowManyMillisecondsOffsetFrom(lastWriteTime);
            sinceLastIntermediate = string.Format(", since last intermediate: {0}", millisecondssinceLastIntermediate);
        }

        if (description == null)
            description = String.Empty;

        DebugLog.LogFormat("Timing [{0}] (end) {1}, total time: {2} ms{3}", name, description,
                        getHowManyMillisecondsOffsetFrom(startTime), sinceLastIntermediate);
    }

    private static double getHowManyMillisecondsOffsetFrom(long startTime)
    {
        // The difference is in 100-nanosecond ticks; 25,000 ticks make a TimeSpan of 2.5 ms.
        TimeSpan elapsedTime = new TimeSpan(HiResDateTime.UtcNow.Ticks - startTime);
        return elapsedTime.TotalMilliseconds;
    }

    public static void LogElapsed(string s, long startTime)
    {
        // startTime must be a HiResDateTime.UtcNow.Ticks reading; {1:F0} prints whole
        // milliseconds, so 1234.4 ms shows as '1234'.
        LogMessage(string.Format("{0} {1:F0} milliseconds", s, (getHowManyMillisecondsOffsetFrom(startTime))));
    }

    public static void FlushLog()
    {
        // Flushes the Trace listeners so buffered lines are written out.
        Trace.Flush();
    }

    private static void LogStackTraceLines()
    {
        // Environment.StackTrace separates frames with Environment.NewLine; splitting on '\r'
        // leaves a leading '\n' on each later piece, which WriteDebugLine removes.
        string st = Environment.StackTrace;
        string[] lines = st.Split('\r');
        int nLines = lines.GetLength(0);
        // The first three pieces are skipped; with three or fewer pieces a single note with the
        // counts is written instead.
        int startAt = 3;
        if (nLines > startAt)
        {
            for (int i = startAt; i < nLines; i++)
                WriteDebugLine(LogLevel.Default, lines[i]);
        }
        else
            WriteDebugLine(LogLevel.Default, string.Format("count <= startAt in LogStackTrace (count:{0}, startAt:{1}", nLines, startAt));
    }

    public static void ShowMessageBox(string str)
    {
        // These display a modal MessageBox on the calling thread and return only after it is
        // closed.
        MessageBox.Show(str);
    }
    public static void ShowMessage(int number)
    {
        MessageBox.Show(number.ToString());
    }

    public static void ShowMessage(object o)
    {
        MessageBox.Show(o.ToString());
    }
    public static void ShowFormattedMessage(string fmt, params object[] args)
    {
        ShowMessageBox(String.Format(fmt, args));
    }
}
