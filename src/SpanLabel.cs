/*
 * A plain holder pairing a tracking span with label text and an index, which defaults to zero.
 */
using Microsoft.VisualStudio.Text;

internal sealed class SpanLabel
{
    public ITrackingSpan Span = null;
    public int Index = 0;
    public string Text = null;

    private SpanLabel()
    {
    }

    public SpanLabel(ITrackingSpan span, string text, int index = 0)
    {
        this.Span = span;
        this.Index = index;
        this.Text = text;
    }

}
