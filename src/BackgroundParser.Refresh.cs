using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.Text;
using Microsoft.CodeAnalysis;

internal abstract partial class BackgroundParser
{
	/// <summary>
	/// Re-parses the document after an edit, on the refresh thread. The new items are matched
	/// against the existing ones, which keep their identity, and the change event reports what was
	/// added, removed and renamed, and whether lines were added or removed (a full parse). Region
	/// markers are reconciled too. The owner is Ready afterwards.
	/// </summary>
	private void _RefreshThreadStart(bool isFullParse)
	{
		bool again;
		do
		{
			_Refresh(isFullParse);
			// The thread leaves the refresh slot under the lock, so a request either finds it
			// still here and is run by it, or finds it gone and starts a new thread.
			lock (_RefreshLock)
			{
				again = _RefreshPending;
				isFullParse = _RefreshPendingFull;
				_RefreshPending = false;
				_RefreshPendingFull = false;
				if (again)
				{
					_SetRefreshRoot(new ItemRegistry());
					_SetRefreshItems(new List<CodeElement2>());
					GetOwner().SetParseMode(TrackerState.Refreshing);
				}
				else
				{
					_SetRefreshThread(null);
				}
			}
		} while (again);
	}

	private void _Refresh(bool isFullParse)
	{
		try
		{
			// One snapshot serves the parse, the matching and the tracking spans, as in the first
			// parse.
			ITextSnapshot snapshot = (GetTextBuffer() == null) ? null : GetTextBuffer().CurrentSnapshot;
			string code = _ReadCodeFromFileBuffer(snapshot);
			SyntaxTree syntaxTree = code == null ? null : ParseText(code);
			if (syntaxTree != null)
			{
				ProcessTree(syntaxTree);
				SymbolGroups markersDiff = GetNodeTracker().BeginUpdate(syntaxTree, snapshot);

				ParseNodes(GetSyntaxNodes(syntaxTree), (CodeModelContext)_GetRefreshRoot(), true, false, snapshot);
				SpanLists itemsDiff = _DiffRefreshedItems(false, snapshot);

				GetOwner().SetParseMode(TrackerState.Ready);
				_OnParserModify(itemsDiff, markersDiff, isFullParse);
			}
		}
		catch (Exception excCmn)
		{
			DebugLog.LogException(excCmn);
		}
		GetOwner().SetParseMode(TrackerState.Ready);
	}

	private readonly object _RefreshLock = new object();
	private bool _RefreshPending;
	private bool _RefreshPendingFull;

	private sealed partial class ParseWorkItem
	{
		/// <summary>
		/// Body of the refresh thread.
		/// </summary>
		public void Run()
		{
			Parser._RefreshThreadStart(IsFullParse);
		}
	}
}
