/// <summary>
/// Mutable pair of a text string and a tracking span, with a get and a set method for each. The
/// constructor fills both through the setters.
/// </summary>
internal sealed class TrackingSpanPair
{
    private Microsoft.VisualStudio.Text.ITrackingSpan span;
    private string text;

    public TrackingSpanPair(string text, Microsoft.VisualStudio.Text.ITrackingSpan span)
    {
        this.SetText(text);
        this.SetSpan(span);
    }

    public Microsoft.VisualStudio.Text.ITrackingSpan GetSpan()
    {
        return span;
    }

    public void SetSpan(Microsoft.VisualStudio.Text.ITrackingSpan value)
    {
        span = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }
}
