/*
 * Holds a snapshot span, a line thickness and a header level for one editor line, with the line
 * itself passed to the LineSpanHolder base. The setters are private and called only from the
 * constructor, so the values are fixed after construction.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Tag for a line item.
/// </summary>
/// <threadsafety static="false" instance="true" />
internal sealed class LineItemTag : LineSpanHolder
{
    private SnapshotSpan span;
    private LineThickness thickness;
    private HeaderLevel level;

    /// <summary>
    /// Initializes a new instance of the
    /// LineItemTag class.
    /// </summary>
    public LineItemTag(
        SnapshotSpan span, LineThickness thickness, HeaderLevel level, ITextSnapshotLine line)
        : base(line)
    {
        SetSpan(span);
        SetKind(thickness);
        SetScope(level);
    }

    public SnapshotSpan GetSpan2()
    {
        return span;
    }

    private void SetSpan(SnapshotSpan value)
    {
        span = value;
    }

    /// <summary>
    /// Returns the thickness field despite the Kind name; GetScopeInfo likewise returns the level.
    /// </summary>
    public LineThickness GetKindInfo()
    {
        return thickness;
    }

    private void SetKind(LineThickness value)
    {
        thickness = value;
    }

    public HeaderLevel GetScopeInfo()
    {
        return level;
    }

    private void SetScope(HeaderLevel value)
    {
        level = value;
    }
}
