using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

using Microsoft.VisualStudio.Text;
using Microsoft.CodeAnalysis;

internal abstract partial class BackgroundParser
{
	#region Constructor, Destructor

	/// <summary>
	/// Shared by both public constructors; starts with no buffer, no file name and no threads, and
	/// each public constructor then sets exactly one source.
	/// </summary>
	private BackgroundParser(EditorDocumentBase owner)
	{
		SetOwner(owner);
		SetTextBuffer(null);
		SetFullFileName(null);
		ParserThread_set(null);
		_SetRefreshThread(null);
	}

	public BackgroundParser(string fullFileName, EditorDocumentBase owner)
		: this(owner)
	{
		SetFullFileName(fullFileName);
	}

	public BackgroundParser(ITextBuffer textBuffer, EditorDocumentBase owner)
		: this(owner)
	{
		SetTextBuffer(textBuffer);
	}

	#endregion Constructor, destructor

	# region Abstract methods

	protected abstract void ProcessTree(SyntaxTree syntaxTree);

	protected abstract SyntaxTree ParseText(string code);

	protected abstract IEnumerable<SyntaxNode> GetSyntaxNodes(SyntaxTree syntaxTree);

	protected abstract CodeModelElement BuildItem(
		SyntaxNode syntaxNode,
		CodeModelContext parentCodeItem,
		List<CodeModelElement> previousLevelItems,
		List<CodeModelElement> currentLevelItems,
		out IEnumerable<SyntaxNode> childSyntaxNodes,
		ITextSnapshot snapshotSaved);

	# endregion

	# region Public methods

	public EditorDocumentBase GetOwner()
	{
		return _Owner;
	}

	private void SetOwner(EditorDocumentBase owner)
	{
		_Owner = owner;
	}

	public SpanMatchReconciler GetNodeTracker()
	{
		return _NodeTracker;
	}

	protected void SetNodeTracker(SpanMatchReconciler nodeTracker)
	{
		_NodeTracker = nodeTracker;
	}

	protected string GetFilePath()
	{
		return _FullFileName;
	}

	private void SetFullFileName(string fullFileName)
	{
		_FullFileName = fullFileName;
	}

	protected ITextBuffer GetTextBuffer()
	{
		return _TextBuffer;
	}

	private void SetTextBuffer(ITextBuffer textBuffer)
	{
		_TextBuffer = textBuffer;
	}

	/// <summary>
	/// Lock-free subscribe: retries the combine until no other thread replaced the delegate between
	/// the read and the CompareExchange, so concurrent adds are never lost.
	/// </summary>
	internal void AddCompletedHandler(EventHandler eventHandler)
	{
		EventHandler original = OnParserFinish;
		EventHandler comparand;
		do
		{
			comparand = original;
			EventHandler replacement = (EventHandler)Delegate.Combine(comparand, eventHandler);
			original = System.Threading.Interlocked.CompareExchange<EventHandler>(ref OnParserFinish, replacement, comparand);
		} while (original != comparand);
	}

	/// <summary>
	/// Lock-free unsubscribe with the same retry loop as AddCompletedHandler.
	/// </summary>
	internal void RemoveCompletedHandler(EventHandler eventHandler)
	{
		EventHandler original = OnParserFinish;
		EventHandler comparand;
		do
		{
			comparand = original;
			EventHandler replacement = (EventHandler)Delegate.Remove(comparand, eventHandler);
			original = System.Threading.Interlocked.CompareExchange<EventHandler>(ref OnParserFinish, replacement, comparand);
		} while (original != comparand);
	}

	private void _OnParserFinish()
	{
		// Copies the delegate to a local first so a concurrent unsubscribe cannot null it between
		// the check and the call.
		EventHandler handler = OnParserFinish;
		if (handler != null)
			handler(this, new EventArgs());
	}

	/// <summary>
	/// Same compare-and-swap retry as AddCompletedHandler, for the modify event.
	/// </summary>
	internal void _AddOnParserModifyListener(EventHandler<SearchEventArgs> eventHandler)
	{
		EventHandler<SearchEventArgs> original = OnParserModify;
		EventHandler<SearchEventArgs> comparand;
		do
		{
			comparand = original;
			EventHandler<SearchEventArgs> replacement = (EventHandler<SearchEventArgs>)Delegate.Combine(comparand, eventHandler);
			original = System.Threading.Interlocked.CompareExchange<EventHandler<SearchEventArgs>>(ref OnParserModify, replacement, comparand);
		} while (original != comparand);
	}

	internal void _RemoveOnParserModifyListener(EventHandler<SearchEventArgs> eventHandler)
	{
		EventHandler<SearchEventArgs> original = OnParserModify;
		EventHandler<SearchEventArgs> comparand;
		do
		{
			comparand = original;
			EventHandler<SearchEventArgs> replacement = (EventHandler<SearchEventArgs>)Delegate.Remove(comparand, eventHandler);
			original = System.Threading.Interlocked.CompareExchange<EventHandler<SearchEventArgs>>(ref OnParserModify, replacement, comparand);
		} while (original != comparand);
	}

	private void _OnParserModify(SpanLists projItemsDiff, SymbolGroups modifyStatus, bool isRefresh)
	{
		// Local copy guards against a concurrent unsubscribe between the null check and the call.
		EventHandler<SearchEventArgs> handler = OnParserModify;
		if (handler != null)
		{
			handler(this, new SearchEventArgs(projItemsDiff, modifyStatus, isRefresh));
		}
	}

	private Thread ParserThread_get()
	{
		return ParserThread;
	}

	private void ParserThread_set(Thread parserThread)
	{
		ParserThread = parserThread;
	}

	/// <summary>
	/// Parses the code of the document and fills its code items.
	/// </summary>
	/// <param name="waitToFinish">Immediately after start, it waits for the thread to finish</param>
	public void RequestParse(bool waitToFinish)
	{
		// The Dte provider parses synchronously on the calling thread, and the Parsing mode check
		// stops a reentrant call from clearing the tree mid-parse.
		if (GetOwner().GetContextProvider() == ContextMode.Dte)
		{
			if (GetOwner().GetParseMode() == TrackerState.Parsing)
				return;

			GetOwner().SetParseMode(TrackerState.Parsing);
			GetOwner().GetRootNode().GetMembers().Clear();
			GetOwner().GetTopLevelNodes().Clear();
			try
			{
				_RecurseProjectItems(GetTextBuffer() == null ? null : GetTextBuffer().CurrentSnapshot);
			}
			finally
			{
				// A read or parse that throws still ends the parse, so later requests run.
				GetOwner().SetParseMode(TrackerState.Ready);
			}
			return;
		}

		// Once a parser thread exists, later requests only re-raise the finish event after it has
		// completed; a request that waits first joins the thread while it runs (it is still
		// creating tracking spans after the finished flag is set), unless it is that thread.
		if (ParserThread_get() != null)
		{
			if (waitToFinish && ParserThread_get() != Thread.CurrentThread)
				ParserThread_get().Join();
			if (_IsParserFinished)
			{
				_OnParserFinish();
				return;
			}
		}
		else
		{
			// Only reached when no thread has been created, so ParserThread_get() is null here and
			// Join would throw if the mode were already Parsing.
			if (GetOwner().GetParseMode() == TrackerState.Parsing)
			{
				if (waitToFinish)
					ParserThread_get().Join();
				return;
			}

			// Root members and top-level nodes are cleared before the thread starts so the worker
			// rebuilds both from empty.
			GetOwner().SetParseMode(TrackerState.Parsing);
			GetOwner().GetRootNode().GetMembers().Clear();
			GetOwner().GetTopLevelNodes().Clear();
			_StartParserThread(waitToFinish);
		}
	}

	private void _StartParserThread(bool waitToFinish)
	{
		try
		{
			ParserThread_set(new Thread(_ParserThreadStart_Main));
			ParserThread_get().Start();

			if (waitToFinish)
				ParserThread_get().Join();
		}
		catch (Exception excCmn)
		{
			DebugLog.LogException(excCmn);
		}
	}

	/// <summary>
	/// A new refresh starts only when no refresh thread is alive; the refresh root and item list
	/// are replaced so the new pass never sees results from an earlier one. A request made while a
	/// refresh runs is kept, and that thread refreshes once more when it is done.
	/// </summary>
	public void BeginParse(bool isFullParse)
	{
		lock (_RefreshLock)
		{
			if (_GetRefreshThread() == null || !_GetRefreshThread().IsAlive)
			{
				_SetRefreshRoot(new ItemRegistry());
				_SetRefreshItems(new List<CodeModelElement>());
				_StartRefreshThread(isFullParse);
			}
			else
			{
				_RefreshPending = true;
				_RefreshPendingFull = _RefreshPendingFull || isFullParse;
			}
		}
	}

	private void _StartRefreshThread(bool isFullParse)
	{
		ParseWorkItem workItem = new ParseWorkItem();
		workItem.Parser = this;
		workItem.IsFullParse = isFullParse;

		// A refresh already marked as Refreshing wins, and the work item built above is discarded.
		if (GetOwner().GetParseMode() == TrackerState.Refreshing)
			return;

		try
		{
			GetOwner().SetParseMode(TrackerState.Refreshing);
			_SetRefreshThread(new Thread(workItem.Run));
			_GetRefreshThread().Start();
		}
		catch (Exception excCmn)
		{
			DebugLog.LogException(excCmn);
		}
	}

	# endregion Public methods

	private void _ParserThreadStart_Main()
	{
		try
		{
			// One snapshot is captured and used for both parsing and tracking spans, so spans
			// match the text that was parsed.
			ITextSnapshot snapshot = (GetTextBuffer() == null) ? null : GetTextBuffer().CurrentSnapshot;
			_RecurseProjectItems(snapshot);

			foreach (CodeModelElement item in GetOwner().GetAllNodes())
			{
				item.CreateTrackingSpans(snapshot);
			}
		}
		catch (System.Threading.ThreadAbortException tae)
		{
			DebugLog.LogException(tae);
		}
		catch (Exception excCmn)
		{
			DebugLog.LogException(excCmn);

			if (ParserThread_get().IsAlive)
				ParserThread_get().Abort();
		}
		finally
		{
			// Runs on every exit path, including the abort above, so the owner never stays stuck
			// in Parsing.
			GetOwner().SetParseMode(TrackerState.Ready);
		}
	}

	# region Generate SyntaxTree and related

	private void _RecurseProjectItems(ITextSnapshot snapshotSaved)
	{
		// A null result means there is nothing to parse: no snapshot, and either a non-Dte
		// provider or a missing file.
		string code = _ReadCodeFromFileBuffer(snapshotSaved);
		if (code == null)
			return;

		SyntaxTree syntaxTree = ParseText(code);
		if (syntaxTree != null)
		{
			ProcessTree(syntaxTree);
			// The tree is handed to the tracker before ParseNodes builds the items.
			GetNodeTracker().ProcessSyntaxTree(syntaxTree, snapshotSaved);

			ParseNodes(GetSyntaxNodes(syntaxTree), (CodeModelContext)GetOwner().GetRootNode(), false, true, snapshotSaved);
		}
	}

	private string _ReadCodeFromFileBuffer(ITextSnapshot snapshotSaved)
	{
		// A live snapshot takes precedence; the file on disk is read only for the Dte provider.
		if (snapshotSaved != null)
		{
			return snapshotSaved.GetText();
		}

		if (GetOwner().GetContextProvider() == ContextMode.Dte)
		{
			if (!System.IO.File.Exists(GetFilePath()))
			{
				return null;
			}

			return System.IO.File.ReadAllText(GetFilePath());
		}

		return null;
	}

	/// <summary>
	/// Returns true if no root is available or any diagnostic on the root is an Error; warnings
	/// alone do not count.
	/// </summary>
	protected bool HasErrors(SyntaxTree syntaxTree)
	{
		SyntaxNode rootSyntaxNode = null;

		if (!syntaxTree.TryGetRoot(out rootSyntaxNode))
			return true;

		if (rootSyntaxNode.ContainsDiagnostics)
		{
			foreach (Diagnostic syntaxDiagnostic in rootSyntaxNode.GetDiagnostics())
			{
				if (syntaxDiagnostic.Severity == DiagnosticSeverity.Error)
					return true;
			}
		}

		return false;
	}

	#endregion

	# region Refresh

	private Thread _GetRefreshThread()
	{
		return _RefreshThread;
	}

	private void _SetRefreshThread(Thread refreshThread)
	{
		_RefreshThread = refreshThread;
	}

	private ItemRegistry _GetRefreshRoot()
	{
		return _RefreshRoot;
	}

	private void _SetRefreshRoot(ItemRegistry refreshRoot)
	{
		_RefreshRoot = refreshRoot;
	}

	private List<CodeModelElement> _GetRefreshItems()
	{
		return _RefreshItems;
	}

	private void _SetRefreshItems(List<CodeModelElement> refreshItems)
	{
		_RefreshItems = refreshItems;
	}

	/// <summary>
	/// Matches each existing item against the refreshed items of the same kind and
	/// access. An item matches as unchanged if element span, name, static and override flags, text
	/// (which holds the parameter list), child count and child texts agree (body span too, unless
	/// implicit). It is treated as renamed if both bodies are empty with the same element span, or
	/// if the body spans are equal. Unmatched existing items are removed, and refreshed items left
	/// over are added. Returns null for a full parse.
	/// </summary>
	private SpanLists _DiffRefreshedItems(bool isFullParse, ITextSnapshot snapshot)
	{
		Dictionary<CodeModelElement, CodeModelElement> matchedItems = new Dictionary<CodeModelElement, CodeModelElement>();
		List<CodeModelElement> removedItems = new List<CodeModelElement>();
		List<Tuple<CodeModelElement, string>> renamedCandidates = new List<Tuple<CodeModelElement, string>>();

		Dictionary<CodeModelElement, int> refreshIndexes = new Dictionary<CodeModelElement, int>();
		// The upper bound is Count - 1, so the last refreshed item gets no index and is appended
		// at the end below.
		for (int index = 0; index < _GetRefreshItems().Count - 1; index++)
		{
			refreshIndexes.Add(_GetRefreshItems()[index], index);
		}

		// Every node is matched, so the members of C# types, which are not top-level nodes, are
		// followed as Visual Basic members are; only refreshed top-level nodes join the flat list.
		List<CodeModelElement> refreshedTopLevel = new List<CodeModelElement>(_GetRefreshItems());
		_SetRefreshItems(EditorDocumentBase.GetNodesUnder(_GetRefreshRoot().GetMembers()));

		foreach (CodeModelElement existingItem in GetOwner().GetAllNodes())
		{
			Span existingBodySpan = existingItem.GetBodySpanAt(snapshot);
			Span existingElementSpan = existingItem.GetElementSpanAt(snapshot);
			CodeModelElement matchedItem = null;

			foreach (CodeModelElement refreshedItem in _GetRefreshItems())
			{
				if (refreshedItem.GetKind() != existingItem.GetKind() || refreshedItem.GetAccess() != existingItem.GetAccess())
					continue;

				Span refreshedBodySpan = refreshedItem.GetBodySpanAt(snapshot);
				bool isSameElementSpan = existingElementSpan == refreshedItem.GetElementSpanAt(snapshot);
				bool isSameBodySpan = existingBodySpan == refreshedBodySpan;
				bool isSameName = existingItem.GetName().Equals(refreshedItem.GetName());
				// A static or override modifier typed into a declaration changes its key, so it
				// pairs as a rename, which takes the new flags.
				bool isSameFlags = existingItem.GetIsStatic() == refreshedItem.GetIsStatic()
					&& (!(existingItem is TokenFlagWalker) || ((TokenFlagWalker)existingItem).IsOverride() == ((TokenFlagWalker)refreshedItem).IsOverride());

				if (isSameElementSpan && isSameName && isSameFlags && existingItem.GetText() == refreshedItem.GetText() && (existingItem.GetIsImplicit() || isSameBodySpan))
				{
					if (existingItem.GetChildren().Count != refreshedItem.GetChildren().Count)
						continue;

					if (existingItem.GetChildren().Count > 0 && _JoinChildTexts(existingItem) != _JoinChildTexts(refreshedItem))
						continue;

					matchedItem = refreshedItem;
					break;
				}

				if (existingBodySpan.IsEmpty && refreshedBodySpan.IsEmpty)
				{
					if (!isSameElementSpan)
						continue;

					renamedCandidates.Add(new Tuple<CodeModelElement, string>(refreshedItem, existingItem.GetName()));
					matchedItem = refreshedItem;
					break;
				}

				if (isSameBodySpan)
				{
					renamedCandidates.Add(new Tuple<CodeModelElement, string>(refreshedItem, existingItem.GetName()));
					matchedItem = refreshedItem;
					break;
				}
			}

			if (matchedItem == null)
			{
				removedItems.Add(existingItem);
			}
			else
			{
				// Removing the match ensures one refreshed item can pair with at most one existing
				// item, and what remains afterwards is the added set.
				_GetRefreshItems().Remove(matchedItem);
				matchedItems.Add(matchedItem, existingItem);

				if (existingItem is IEventDeclaration && matchedItem is IEventDeclaration)
				{
					((IEventDeclaration)existingItem).SetEntries(((IEventDeclaration)matchedItem).GetEntries());
				}
			}
		}

		// A full parse only pairs the items; the tree is not mutated and no diff is reported.
		if (isFullParse)
			return null;

		foreach (CodeModelElement removedItem in removedItems)
		{
			try
			{
				removedItem.GetParent().GetMembers().Remove(removedItem);
			}
			catch (Exception excCmn)
			{
				DebugLog.LogException(excCmn);
			}
			GetOwner().GetTopLevelNodes().Remove(removedItem);
		}

		List<Tuple<CodeModelElement, string>> renamedItems = new List<Tuple<CodeModelElement, string>>();
		foreach (Tuple<CodeModelElement, string> renamedCandidate in renamedCandidates)
		{
			// Existing items keep their identity; the name, text, static and override flags, type
			// text, parameters, element span and attribute children are copied from the refreshed
			// item, and the qualified names of the item and its members are built again from the new
			// name.
			CodeModelElement existingItem = null;
			if (matchedItems.TryGetValue(renamedCandidate.Item1, out existingItem))
			{
				existingItem.SetName(renamedCandidate.Item1.GetName());
				foreach (CodeModelElement member in EditorDocumentBase.GetNodesUnder(new List<CodeModelElement> { existingItem }))
					member.SetName(member.GetName());
				existingItem.SetText(renamedCandidate.Item1.GetText());
				existingItem.SetIsStatic(renamedCandidate.Item1.GetIsStatic());
				TokenFlagWalker flaggedItem = existingItem as TokenFlagWalker;
				if (flaggedItem != null)
				{
					flaggedItem.SetEnabled(((TokenFlagWalker)renamedCandidate.Item1).IsEnabled());
					flaggedItem.SetKeyword(((TokenFlagWalker)renamedCandidate.Item1).GetKeyword());
				}
				TokenizedCodeElement tokenizedItem = existingItem as TokenizedCodeElement;
				if (tokenizedItem != null)
				{
					tokenizedItem.GetTokens().Clear();
					tokenizedItem.GetTokens().AddRange(((TokenizedCodeElement)renamedCandidate.Item1).GetTokens());
					tokenizedItem.SetLabel(((TokenizedCodeElement)renamedCandidate.Item1).GetLabel());
				}
				existingItem.SetElementSpanAndSnapshot(renamedCandidate.Item1.GetElementSpan(), snapshot);
				renamedCandidate.Item1.CreateTrackingSpans(snapshot);
				existingItem.GetChildren().Clear();
				existingItem.GetChildren().AddRange(renamedCandidate.Item1.GetChildren());
				renamedItems.Add(new Tuple<CodeModelElement, string>(existingItem, renamedCandidate.Item2));
			}
		}
		renamedCandidates.Clear();

		List<CodeModelElement> addedItems = new List<CodeModelElement>(_GetRefreshItems());
		foreach (CodeModelElement addedItem in addedItems)
		{
			// Members of an added item may be refreshed items paired with existing ones, which are
			// not in the added list, so the whole subtree gets its tracking spans.
			foreach (CodeModelElement node in EditorDocumentBase.GetNodesUnder(new List<CodeModelElement> { addedItem }))
				node.CreateTrackingSpans(snapshot);

			// Refreshed items whose parent is the temporary ItemRegistry are top-level and move
			// under the owner's real root node.
			if (addedItem.GetParent() is ItemRegistry)
			{
				addedItem.SetParent((CodeModelContext)GetOwner().GetRootNode());
				GetOwner().GetRootNode().GetMembers().Add(addedItem);
			}
			else
			{
				CodeModelElement refreshedParent = addedItem.GetParent() as CodeModelElement;
				CodeModelElement existingParent = null;
				// Nested added items attach to the existing counterpart of their refreshed parent;
				// if the parent was unmatched, the item keeps its refreshed parent.
				if (matchedItems.TryGetValue(refreshedParent, out existingParent) && existingParent is CodeModelContext)
				{
					CodeModelContext parentContext = existingParent as CodeModelContext;
					addedItem.SetParent(parentContext);
					parentContext.GetMembers().Add(addedItem);
				}
			}
			if (!refreshedTopLevel.Contains(addedItem))
				continue;

			int insertIndex;
			if (!refreshIndexes.TryGetValue(addedItem, out insertIndex))
			{
				// Items with no recorded index are appended at the end.
				insertIndex = GetOwner().GetTopLevelNodes().Count;
			}
			GetOwner().GetTopLevelNodes().Insert(insertIndex, addedItem);
		}

		return new SpanLists(addedItems, removedItems, renamedItems);
	}

	/// <summary>
	/// Joins child texts with '#' after each, e.g. children "a" and "b" give "a#b#", so child lists
	/// can be compared as a single string.
	/// </summary>
	private static string _JoinChildTexts(CodeModelElement codeItem)
	{
		StringBuilder childTexts = new StringBuilder();
		foreach (SyntaxNodeSpan child in codeItem.GetChildren())
		{
			childTexts.Append(child.Text);
			childTexts.Append('#');
		}
		return childTexts.ToString();
	}

	# endregion

	# region Parse syntax nodes

	/// <summary>
	/// Builds code items depth-first. Only the top-level call passes setParserThreadAsFinished, so
	/// the finish event fires once, after the whole tree has been built.
	/// </summary>
	protected void ParseNodes(
		IEnumerable<SyntaxNode> syntaxNodes,
		CodeModelContext parentCodeItem,
		bool isRefresh,
		bool setParserThreadAsFinished,
		ITextSnapshot snapshotSaved)
	{
		// A refresh collects into the separate refresh list so the live top-level nodes stay
		// intact until the diff.
		List<CodeModelElement> prevOrCurrLevelList = isRefresh ? _GetRefreshItems() : GetOwner().GetTopLevelNodes();
		try
		{
			foreach (SyntaxNode syntaxNode in syntaxNodes)
			{
				IEnumerable<SyntaxNode> childSyntaxNodes;
				var codeItem = BuildItem(syntaxNode, parentCodeItem, parentCodeItem.GetMembers(), prevOrCurrLevelList, out childSyntaxNodes, snapshotSaved);

				if (childSyntaxNodes != null && codeItem is CodeModelContext)
				{
					var codeContext = codeItem as CodeModelContext;
					try
					{
						ParseNodes(childSyntaxNodes, codeContext, isRefresh, false, snapshotSaved);
					}
					catch (System.Threading.ThreadAbortException)
					{
						// An abort in a child level ends this level without marking finished.
						DebugLog.LogMessage(@"Parser _ParseSyntaxNodes, thread aborted");
						return;
					}
				}
			}
		}
		catch (Exception excCmn)
		{
			DebugLog.LogException(excCmn);
		}

		if (setParserThreadAsFinished)
		{
			_IsParserFinished = true;
			// Consumers read the model once they see Ready, so it is set before they are told.
			GetOwner().SetParseMode(TrackerState.Ready);
			// Skips the finish event while the thread is aborting, so listeners never see a
			// half-built tree.
			if (System.Threading.Thread.CurrentThread.ThreadState != System.Threading.ThreadState.AbortRequested &&
				System.Threading.Thread.CurrentThread.ThreadState != System.Threading.ThreadState.Aborted)
			{
				_OnParserFinish();
			}
		}
	}

	#endregion

	# region Fields
	private EditorDocumentBase _Owner;
	private SpanMatchReconciler _NodeTracker;
	private string _FullFileName;
	private ITextBuffer _TextBuffer;
	private EventHandler OnParserFinish;
	private EventHandler<SearchEventArgs> OnParserModify;
	private Thread ParserThread;
	private bool _IsParserFinished;
	private Thread _RefreshThread;
	private ItemRegistry _RefreshRoot;
	private List<CodeModelElement> _RefreshItems;
	#endregion

	# region Nested Types

	private sealed partial class ParseWorkItem
	{
		public bool IsFullParse;
		public BackgroundParser Parser;
	}

	# endregion
}
