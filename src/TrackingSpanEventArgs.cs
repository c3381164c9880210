using System;
using Microsoft.VisualStudio.Text;

/// <summary>
/// Carries a tracking span and the action asked for on it.
/// </summary>
internal sealed class TrackingSpanEventArgs : EventArgs
{
    private readonly ClipboardSource source;
    private readonly ITrackingSpan trackingSpan;

    public TrackingSpanEventArgs(ClipboardSource source, ITrackingSpan trackingSpan)
    {
        this.source = source;
        this.trackingSpan = trackingSpan;
    }

    public ClipboardSource GetSource()
    {
        return source;
    }

    public ITrackingSpan GetTrackingSpan()
    {
        return trackingSpan;
    }
}
