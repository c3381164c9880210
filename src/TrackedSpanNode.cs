/*
 * Represents a named node in a tree of text regions, with a start span and an end span in one
 * snapshot plus links to its parent and children. Spans stay plain positions until
 * CreateTrackingSpans turns them into edge-exclusive tracking spans. After that, position queries
 * map each tracking span onto the requested snapshot and cache the result for that snapshot. The
 * end span is built in two steps: its start comes from the constructor and its end from
 * SetEndPosition.
 */
using Microsoft.VisualStudio.Text;
using System;
using System.Collections.Generic;

internal sealed class TrackedSpanNode
{
	private List<TrackedSpanNode> children;

	private string name;

	private ITrackingSpan trackingSpan;

	private ITextSnapshot cachedSnapshot;

	private Span cachedSpan;

	private ITrackingSpan endTrackingSpan;

	private ITextSnapshot cachedEndSnapshot;

	private Span cachedEndSpan;

	private TrackedSpanNode parent;

	private ITextSnapshot snapshot;

	private Span span;

	private Span endSpan;

	private int endStart;

	public TrackedSpanNode(string text, Span position, int bannedEnd, ITextSnapshot textSnapshot)
	{
		SetName(text);
		SetSnapshot(textSnapshot);
		span = position;
		endStart = bannedEnd;
		SetChildren(new List<TrackedSpanNode>());
	}

	public List<TrackedSpanNode> GetChildren()
	{
		return children;
	}

	protected void SetChildren(List<TrackedSpanNode> references)
	{
		children = references;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string text)
	{
		name = text;
	}

	public ITrackingSpan GetTrackingSpan()
	{
		return trackingSpan;
	}

	public void SetTrackingSpan(ITrackingSpan trackingSpan)
	{
		this.trackingSpan = trackingSpan;
	}

	/// <summary>
	/// Repeated calls with the same snapshot reuse cachedSpan; a different snapshot recomputes and
	/// replaces the single cached entry.
	/// </summary>
	public Span GetSpanFor(ITextSnapshot textSnapshot)
	{
		if (GetTrackingSpan() == null)
		{
			return span;
		}
		if (cachedSnapshot != textSnapshot)
		{
			cachedSpan = GetTrackingSpan().GetSpan(textSnapshot);
			cachedSnapshot = textSnapshot;
		}
		return cachedSpan;
	}

	public ITrackingSpan GetEndTrackingSpan()
	{
		return endTrackingSpan;
	}

	public void SetEndTrackingSpan(ITrackingSpan trackingSpan)
	{
		endTrackingSpan = trackingSpan;
	}

	public Span GetEndSpanFor(ITextSnapshot textSnapshot)
	{
		if (GetEndTrackingSpan() == null)
		{
			return endSpan;
		}
		if (cachedEndSnapshot != textSnapshot)
		{
			cachedEndSpan = GetEndTrackingSpan().GetSpan(textSnapshot);
			cachedEndSnapshot = textSnapshot;
		}
		return cachedEndSpan;
	}

	public TrackedSpanNode GetParent()
	{
		return parent;
	}

	public void SetParent(TrackedSpanNode parent)
	{
		this.parent = parent;
	}

	public ITextSnapshot GetSnapshot()
	{
		return snapshot;
	}

	public void SetSnapshot(ITextSnapshot textSnapshot)
	{
		snapshot = textSnapshot;
	}

	/// <summary>
	/// Example: with endStart 120, SetEndPosition(135) gives the span 120–135 of length 15, so
	/// bannedEnd must not be less than endStart.
	/// </summary>
	public void SetEndPosition(int bannedEnd)
	{
		endSpan = new Span(endStart, bannedEnd - endStart);
	}

	public void CreateTrackingSpans(ITextSnapshot textSnapshot)
	{
		if (textSnapshot != null)
		{
			SetTrackingSpan(textSnapshot.CreateTrackingSpan(span, SpanTrackingMode.EdgeExclusive));
			// SetEndPosition should run first; otherwise endSpan is still the default empty span
			// at 0 and the end tracking span covers no text.
			SetEndTrackingSpan(textSnapshot.CreateTrackingSpan(endSpan, SpanTrackingMode.EdgeExclusive));
		}
	}

	public void SetSpan(Span position, ITextSnapshot textSnapshot)
	{
		// Seeds the cache with the given snapshot, so the next GetSpanFor on it returns position
		// without mapping; the end span is left unchanged.
		span = (cachedSpan = position);
		cachedSnapshot = textSnapshot;
		SetTrackingSpan(textSnapshot.CreateTrackingSpan(position, SpanTrackingMode.EdgeExclusive));
	}
}
