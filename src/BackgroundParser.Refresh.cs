using System;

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
		_Refresh(isFullParse);
		// The thread leaves the refresh slot under the lock, so a request either finds it still
		// here and is kept for it, or finds it gone and starts a new thread; a kept request starts
		// its refresh here.
		lock (_RefreshLock)
		{
			bool again = _RefreshPending;
			isFullParse = _RefreshPendingFull;
			_RefreshPending = false;
			_RefreshPendingFull = false;
			_SetRefreshThread(null);
			if (again)
			{
				BeginParse(isFullParse);
			}
		}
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
