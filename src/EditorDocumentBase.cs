using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using System;
using System.Collections.Generic;

/// <summary>
/// Base class of an editor document and its parsed code model.
/// </summary>
abstract class EditorDocumentBase
{
    /// <summary>
    /// Project item of the file.
    /// </summary>
    private ProjectItem projectItem;

    /// <summary>
    /// Root node of the parsed code model.
    /// </summary>
    private ItemRegistry rootNode;

    /// <summary>
    /// Top level nodes of the file.
    /// </summary>
    private List<CodeModelElement> topLevelNodes;

    /// <summary>
    /// Language of the tag parser.
    /// </summary>
    private LanguageKind tagParser;

    /// <summary>
    /// Parse mode.
    /// </summary>
    private TrackerState parseMode;

    /// <summary>
    /// Context provider.
    /// </summary>
    private ContextMode contextProvider;

    /// <summary>
    /// File text buffer.
    /// </summary>
    private ITextBuffer textBuffer;

    /// <summary>
    /// Markers of the file.
    /// </summary>
    private List<TrackedSpanNode> markers;

    /// <summary>
    /// Markers waiting to be processed.
    /// </summary>
    private List<TrackedSpanNode> pendingMarkers;

    /// <summary>
    /// The document has been initialized.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Parser.
    /// </summary>
    protected BackgroundParser editorService;

    /// <summary>
    /// Ctor.
    /// </summary>
    public EditorDocumentBase()
    {
        // The constructor seeds every list and the root node so the lookups below never meet a
        // null collection; they only find nothing until a parse fills the root.
        SetParseMode(default(TrackerState));
        SetRootNode(new ItemRegistry());
        SetTopLevelNodes(new List<CodeModelElement>());
        SetMarkers(new List<TrackedSpanNode>());
        SetPendingMarkers(new List<TrackedSpanNode>());
    }

    /// <summary>
    /// Get the project item file.
    /// </summary>
    /// <returns>ProjectItem.</returns>
    public EnvDTE.ProjectItem GetProjectItem()
    {
        return projectItem;
    }

    /// <summary>
    /// Set the project item file.
    /// </summary>
    /// <param name="value">ProjectItem.</param>
    public void SetProjectItem(EnvDTE.ProjectItem value)
    {
        projectItem = value;
    }

    /// <summary>
    /// Get the root node of the file.
    /// </summary>
    /// <returns>Root node.</returns>
    public ItemRegistry GetRootNode()
    {
        return rootNode;
    }

    /// <summary>
    /// Set the root node of the file.
    /// </summary>
    /// <param name="value">New root node, to replace the previous.</param>
    private void SetRootNode(ItemRegistry value)
    {
        rootNode = value;
    }

    /// <summary>
    /// Get the top level nodes of the file.
    /// </summary>
    /// <returns>List of the nodes.</returns>
    public List<CodeModelElement> GetTopLevelNodes()
    {
        return topLevelNodes;
    }

    /// <summary>
    /// Set the top level nodes of the file.
    /// </summary>
    /// <param name="value">List of the nodes.</param>
    private void SetTopLevelNodes(List<CodeModelElement> value)
    {
        topLevelNodes = value;
    }

    /// <summary>
    /// Get every node of the file, depth first in file order. In Visual Basic these are the top
    /// level nodes; in C# the top level nodes are the types, and their members are found here too.
    /// </summary>
    /// <returns>List of the nodes.</returns>
    public List<CodeModelElement> GetAllNodes()
    {
        return GetNodesUnder(GetRootNode().GetMembers());
    }

    /// <summary>
    /// Get the given members and every node under them, depth first.
    /// </summary>
    /// <param name="members">Members of a node.</param>
    /// <returns>List of the nodes.</returns>
    public static List<CodeModelElement> GetNodesUnder(List<CodeModelElement> members)
    {
        List<CodeModelElement> nodes = new List<CodeModelElement>();
        foreach (CodeModelElement node in members.ToArray())
        {
            nodes.Add(node);
            CodeModelContext container = node as CodeModelContext;
            if (container != null)
            {
                nodes.AddRange(GetNodesUnder(container.GetMembers()));
            }
        }
        return nodes;
    }

    /// <summary>
    /// Get the language of the tag parser.
    /// </summary>
    /// <returns>Language.</returns>
    public LanguageKind GetTagParser()
    {
        return tagParser;
    }

    /// <summary>
    /// Set the language of the tag parser.
    /// </summary>
    /// <param name="value">Language.</param>
    protected void SetTagParser(LanguageKind value)
    {
        tagParser = value;
    }

    /// <summary>
    /// Get the parse mode.
    /// </summary>
    /// <returns>Parse mode.</returns>
    public TrackerState GetParseMode()
    {
        return parseMode;
    }

    /// <summary>
    /// Set the parse mode.
    /// </summary>
    /// <param name="value">Parse mode.</param>
    public void SetParseMode(TrackerState value)
    {
        parseMode = value;
    }

    /// <summary>
    /// Get the context provider.
    /// </summary>
    /// <returns>Context provider.</returns>
    public ContextMode GetContextProvider()
    {
        return contextProvider;
    }

    /// <summary>
    /// Set the context provider.
    /// </summary>
    /// <param name="value">Context provider.</param>
    protected void SetContextProvider(ContextMode value)
    {
        contextProvider = value;
    }

    /// <summary>
    /// Get the VS text buffer.
    /// </summary>
    /// <returns>VS text buffer.</returns>
    public ITextBuffer GetTextBuffer()
    {
        return textBuffer;
    }

    /// <summary>
    /// Set the VS text buffer.
    /// </summary>
    /// <value>VS text buffer.</value>
    public void SetTextBuffer(ITextBuffer value)
    {
        textBuffer = value;
    }

    /// <summary>
    /// Get the markers.
    /// </summary>
    /// <returns>Marker list.</returns>
    public List<TrackedSpanNode> GetMarkers()
    {
        return markers;
    }

    /// <summary>
    /// Set the markers.
    /// </summary>
    /// <param name="value">List.</param>
    private void SetMarkers(List<TrackedSpanNode> value)
    {
        markers = value;
    }

    /// <summary>
    /// Get the pending markers.
    /// </summary>
    /// <returns>Marker list.</returns>
    public List<TrackedSpanNode> GetPendingMarkers()
    {
        return pendingMarkers;
    }

    /// <summary>
    /// Set the pending markers.
    /// </summary>
    /// <param name="value">List.</param>
    private void SetPendingMarkers(List<TrackedSpanNode> value)
    {
        pendingMarkers = value;
    }

    /// <summary>
    /// Get whether the document has been initialized.
    /// </summary>
    /// <returns>True if initialized.</returns>
    public bool IsInitialized()
    {
        return initialized;
    }

    /// <summary>
    /// Set whether the document has been initialized.
    /// </summary>
    /// <param name="value">True if initialized.</param>
    public void SetInitialized(bool value)
    {
        initialized = value;
    }

    /// <summary>
    /// Pass a parse request to the parser.
    /// </summary>
    /// <param name="value">Parser flag.</param>
    public void SetParserFlag(bool value)
    {
        // Without a parser the request is logged and dropped, so a parse asked for before the
        // parser is set is lost rather than queued.
        if (editorService != null)
        {
            editorService.RequestParse(value);
        }
        else
        {
            DebugLog.LogMessage("Parser is null");
        }
    }

    /// <summary>
    /// Get the node in which the caret occurs.
    /// </summary>
    /// <param name="textView">Current text view.</param>
    /// <returns>Deepest node containing the caret.</returns>
    public CodeModelElement FindNodeAtCaret(ITextView textView)
    {
        return FindNodeAtPosition(textView.Caret.Position.BufferPosition.Position);
    }

    /// <summary>
    /// Get the node in which this location occurs.
    /// </summary>
    /// <param name="location">Location.</param>
    /// <returns>Deepest node containing the location.</returns>
    public CodeModelElement FindNodeAtPosition(int location)
    {
        // An empty root means no parse has finished yet; callers get null here, which the owner
        // and namespace lookups pass on as not ready.
        if (GetRootNode().GetMembers().Count == 0)
        {
            // Nothing has been parsed yet.
            return null;
        }

        ITextSnapshot textSnapshot = GetTextBuffer().CurrentSnapshot;
        List<CodeModelElement> children = GetRootNode().GetMembers();
        int index = 0;
        // The walk goes down one level at a time: it scans siblings in order and, on the first one
        // whose span holds the location, descends into its members and never looks at later
        // siblings.
        CodeModelElement child = children[index];
        CodeModelElement parseRange = null;
        while (child != null)
        {
            // Get spans.
            int spanStart;
            int spanEnd;
            // Enum members are measured by their raw element span, without tracking spans or
            // whole-line stretching.
            if (child is EnumMemberModel)
            {
                spanStart = child.GetElementSpan().Start;
                spanEnd = child.GetElementSpan().End;
            }
            else
            {
                if (child.GetElementTrackingSpan() == null)
                {
                    // Tracking spans are made on first use, so a lookup on a freshly parsed node
                    // changes its state.
                    child.CreateTrackingSpans(textSnapshot);
                }
                // Stretch line start/end to include full line(s).
                SnapshotSpan spanFull = child.GetElementTrackingSpan().GetSpan(textSnapshot);
                SnapshotPoint point = spanFull.Start;
                // The start is moved back to the start of its line, so a caret in the indentation
                // before a declaration still counts as inside it.
                point = point.GetContainingLine().Start;
                spanStart = point.Position;
                if (child.GetBodyTrackingSpan() == null)
                {
                    point = spanFull.End;
                    point = point.GetContainingLine().End;
                    spanEnd = point.Position;
                }
                else
                {
                    // With a body, the node ends at the end of the body's last line; without one
                    // it ends at the end of the element's last line.
                    point = child.GetBodyTrackingSpan().GetEndPoint(textSnapshot);
                    point = point.GetContainingLine().End;
                    spanEnd = point.Position;
                }
            }
            // The length adds one so the end position itself is inside; a caret sitting right at
            // the line end, after the closing brace, still matches.
            Span span = new Span(spanStart, spanEnd - spanStart + 1);
            if (span.Contains(location))
            {
                parseRange = child;
                // Only a CodeModelContext with members is descended into; any other match is a
                // leaf and ends the walk as the deepest node.
                if (child is CodeModelContext)
                {
                    CodeModelContext parent = child as CodeModelContext;
                    if (parent != null && parent.GetMembers().Count > 0)
                    {
                        children = parent.GetMembers();
                        child = children[0];
                        index = 0;
                    }
                    else
                    {
                        child = null;
                    }
                }
                else
                {
                    child = null;
                }
            }
            else
            {
                if (index < children.Count - 1)
                {
                    index++;
                    child = children[index];
                }
                else
                {
                    child = null;
                }
            }
        }
        return parseRange;
    }

    /// <summary>
    /// Get the top level event declarations that intersect this span.
    /// </summary>
    /// <param name="snapshotSpan">View span.</param>
    /// <returns>Intersecting nodes.</returns>
    public List<CodeModelElement> FindNodesInSpan(SnapshotSpan snapshotSpan)
    {
        if (GetRootNode().GetMembers().Count == 0)
        {
            // Nothing has been parsed yet.
            return null;
        }

        List<CodeModelElement> mainParseRanges = new List<CodeModelElement>();
        foreach (CodeModelElement parseRange in GetTopLevelNodes())
        {
            // Only event declarations among the top level nodes are windowed; every other kind is
            // never returned here.
            if (parseRange is IEventDeclaration)
            {
                mainParseRanges.Add(parseRange);
            }
        }
        // This is required when there are no ranges to window for.
        List<CodeModelElement> hits = new List<CodeModelElement>();

        // An empty list, not null, is returned when parsed but with no event declarations, so
        // callers can tell that apart from not parsed.
        if (mainParseRanges.Count == 0)
        {
            return hits;
        }

        ITextSnapshot textSnapshot = GetTextBuffer().CurrentSnapshot;

        // The view span may belong to an older snapshot, so it is moved to the current one before
        // comparing positions.
        var spanView = snapshotSpan.TranslateTo(textSnapshot, SpanTrackingMode.EdgeInclusive);
        int viewStart;

        int index = 0;
        CodeModelElement mainParseRange = mainParseRanges[index];
        while (mainParseRange != null)
        {
            // Get parse span.
            if (mainParseRange.GetElementTrackingSpan() == null)
            {
                mainParseRange.CreateTrackingSpans(textSnapshot);
            }
            SnapshotSpan spanInfo = mainParseRange.GetElementTrackingSpan().GetSpan(textSnapshot);
            SnapshotPoint point = spanInfo.Start;
            point = point.GetContainingLine().Start;
            viewStart = point.Position;
            int spanInfoEnd;
            if (mainParseRange.GetBodyTrackingSpan() == null)
            {
                point = spanInfo.End;
                point = point.GetContainingLine().End;
                spanInfoEnd = point.Position;
            }
            else
            {
                point = mainParseRange.GetBodyTrackingSpan().GetEndPoint(textSnapshot);
                point = point.GetContainingLine().End;
                spanInfoEnd = point.Position;
            }
            int spanInfoLength = spanInfoEnd - viewStart + 1;
            Span spanWindow = new Span(viewStart, spanInfoLength);
            // Once a hit is found, the first range starting after the view end stops the scan;
            // this relies on the top level nodes being in file order.
            if (spanWindow.IntersectsWith(spanView))
            {
                hits.Add(mainParseRange);
            }
            else if (hits.Count > 0)
            {
                // No longer in windowed range.
                int startPos = spanWindow.Start;
                point = spanView.End;
                if (startPos > point.Position)
                {
                    mainParseRange = null;
                }
            }
            if (mainParseRange != null)
            {
                if (index < mainParseRanges.Count - 1)
                {
                    index++;
                    mainParseRange = mainParseRanges[index];
                }
                else
                {
                    mainParseRange = null;
                }
            }
        }
        return hits;
    }

    /// <summary>
    /// Get the type declaration containing this location.
    /// </summary>
    /// <param name="location">Location.</param>
    /// <returns>Item if found, otherwise null.</returns>
    public TypeDeclarationWrapper FindOwnerNodeAt(int location)
    {
        // Find the hierarchical level.
        CodeModelElement parseRange = FindNodeAtPosition(location);
        // This indicates not ready.
        if (parseRange == null)
        {
            return null;
        }
        // Move up the hierarchy until the matching item is found.
        while (!(parseRange.GetParent() is ItemRegistry) && !parseRange.GetIsImplicit())
        {
            parseRange = parseRange.GetParent() as CodeModelElement;
        }
        return parseRange as TypeDeclarationWrapper;
    }

    /// <summary>
    /// Get the namespace node containing this location.
    /// </summary>
    /// <param name="location">Location in file.</param>
    /// <returns>Item if found, otherwise null.</returns>
    public NamespaceNode FindBlockNodeAt(int location)
    {
        // Find the hierarchical level.
        CodeModelElement parseRange = FindNodeAtPosition(location);
        // This indicates not ready.
        if (parseRange == null)
        {
            return null;
        }
        // Move up the hierarchy until the matching item is found.
        while (!(parseRange.GetParent() is ItemRegistry) && !(parseRange is NamespaceNode))
        {
            parseRange = parseRange.GetParent() as CodeModelElement;
        }
        return parseRange as NamespaceNode;
    }

    /// <summary>
    /// Get the marker matching this node.
    /// </summary>
    /// <param name="parseRange">Code node.</param>
    /// <returns>Marker if found, otherwise null.</returns>
    public TrackedSpanNode GetMarkerFor(CodeModelElement parseRange)
    {
        // Both marker lookups go straight to the parser, which must be set before calling them.
        return editorService.GetNodeTracker().FindItemAtCaret(parseRange);
    }

    /// <summary>
    /// Get the marker corresponding to this location.
    /// </summary>
    /// <param name="location">Location.</param>
    /// <returns>Marker if found, otherwise null.</returns>
    public TrackedSpanNode GetMarkerAtPosition(int location)
    {
        return editorService.GetNodeTracker().FindDeepestItem(location, GetTextBuffer().CurrentSnapshot);
    }

    /// <summary>
    /// Gives the document's elements the tracking spans the lookups make on first use, on the
    /// current snapshot, so spans read right after a file is opened follow its later edits. With
    /// deep set the members of the elements get them too.
    /// </summary>
    /// <param name="deep">Whether members are included.</param>
    public void ApplyStoredStateToCodeElement(bool deep)
    {
        ITextSnapshot snapshot = GetTextBuffer().CurrentSnapshot;
        foreach (CodeModelElement element in deep ? GetAllNodes() : GetRootNode().GetMembers())
        {
            if (element.GetElementTrackingSpan() == null && !(element is EnumMemberModel))
            {
                element.CreateTrackingSpans(snapshot);
            }
        }
    }
}
