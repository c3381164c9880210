/*
 * Keeps one PresenterHost per text view, all under one lock. A cached host is reused only while
 * the view's buffer still has the very snapshot it was created for. After an edit produces a new
 * snapshot, the entry is replaced by a fresh host on the same buffer. ReleaseParser drops the
 * entry.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

internal static class ParserRegistry
{
	# region Fields
	private static object _ParsersLock = new object();
	private static Dictionary<ITextView, Tuple<ITextSnapshot, PresenterHost>> _Parsers = new Dictionary<ITextView, Tuple<ITextSnapshot, PresenterHost>>();
	# endregion

	# region Methods

	public static PresenterHost GetParser(ITextView textView)
	{
		PresenterHost parser = null;
		ITextSnapshot currentSnapshot = textView.TextBuffer.CurrentSnapshot;
		Tuple<ITextSnapshot, PresenterHost> entry = null;

		lock (_ParsersLock)
		{
			if (_Parsers.TryGetValue(textView, out entry))
			{
				// This is reference equality on the snapshot, so any change to the buffer makes
				// the cached host stale.
				if (entry.Item1 == currentSnapshot)
				{
					parser = entry.Item2;
				}
				else
				{
					_Parsers.Remove(textView);
				}
			}

			if (parser == null)
			{
				parser = new PresenterHost(textView.TextBuffer);
				parser.SetParserFlag(false);
				_Parsers.Add(textView, new Tuple<ITextSnapshot, PresenterHost>(currentSnapshot, parser));
			}
		}

		return parser;
	}

	public static void ReleaseParser(ITextView textView)
	{
		lock (_ParsersLock)
		{
			if (_Parsers.ContainsKey(textView))
			{
				_Parsers.Remove(textView);
			}
		}
	}

	# endregion
}
