using System.Windows;
using Microsoft.VisualStudio.Text;

/// <summary>
/// One anchor of a code flow line: the point where a block section starts (a block's first or last
/// line, or a marker such as else, case or catch), with the span, text and label of that section.
/// A hidden anchor lies outside the visible lines and is pinned to the viewport edge.
/// </summary>
internal sealed class SearchRequest
{
    private readonly bool hidden;
    private readonly Point position;
    private readonly SnapshotSpan span;
    private readonly string text;
    private readonly string label;

    public SearchRequest(bool hidden, Point position, SnapshotSpan span, string text, string label)
    {
        this.hidden = hidden;
        this.position = position;
        this.span = span;
        this.text = text;
        this.label = label;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public Point GetPosition()
    {
        return position;
    }

    public SnapshotSpan GetSpan()
    {
        return span;
    }

    public string GetText()
    {
        return text;
    }

    public string GetLabel()
    {
        return label;
    }
}
