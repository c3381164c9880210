using System.Collections.Generic;
using Microsoft.VisualStudio.Text;

/// <summary>
/// One code-flow block (a type, a member or a statement such as if, switch, a loop or try): its
/// span, its category, its label, the preview lines shown at its branch points and the blocks
/// nested in it.
/// </summary>
internal sealed class HighlightNode : IEventDeclaration
{
    private readonly SnapshotSpan span;
    private readonly CommentCategory category;
    private readonly string label;
    private readonly List<PreviewItem> markers = new List<PreviewItem>();
    private List<HighlightNode> entries = new List<HighlightNode>();
    private bool isExpanded;

    public HighlightNode(SnapshotSpan span, CommentCategory category, string label)
    {
        this.span = span;
        this.category = category;
        // Blocks whose kind has no outline keyword are given a null label; it reads as empty.
        this.label = label ?? string.Empty;
    }

    /// <summary>
    /// The label shown beside the block's line: the member name or the statement keyword.
    /// </summary>
    public string Text
    {
        get { return label; }
    }

    public List<HighlightNode> GetEntries()
    {
        return entries;
    }

    public void SetEntries(List<HighlightNode> value)
    {
        entries = value;
    }

    public List<PreviewItem> GetMarkers()
    {
        return markers;
    }

    public CommentCategory GetCategory()
    {
        return category;
    }

    /// <summary>
    /// The block's span without the trailing blanks, as the line is drawn.
    /// </summary>
    public SnapshotSpan GetContentSpan()
    {
        return SpanExtensions.TrimTrailingWhitespace(span);
    }

    /// <summary>
    /// The whole span of the block as parsed.
    /// </summary>
    public SnapshotSpan GetFullSpan()
    {
        return span;
    }

    /// <summary>
    /// The first line of the block, shortened, used as the anchor text where no preview exists.
    /// </summary>
    public string GetTitle()
    {
        return TextViewHelpers.GetTruncatedText(span);
    }

    public string GetKeyword()
    {
        return label;
    }

    public bool GetIsExpanded()
    {
        return isExpanded;
    }

    public void SetIsExpanded(bool value)
    {
        isExpanded = value;
    }
}
