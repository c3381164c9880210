/*
 * Holds one preview entry of a comment category: the point where the entry starts, the span to
 * display, that span's truncated text and an ellipsis string. Both constructors compute all of
 * these up front, and SetOwner is the only public setter.
 */
using Microsoft.VisualStudio.Text;

internal sealed class PreviewItem
{
	private CommentCategory owner;

	private SnapshotSpan span;

	private string ellipsis;

	private string spanText;

	public SnapshotPoint StartPoint { get; private set; }

	private PreviewItem()
	{
	}

	public PreviewItem(SnapshotSpan span, CommentCategory category)
	{
		this.SetOwner(category);
		this.StartPoint = span.Start;
		// The start point is taken before trimming, so only the displayed span loses its trailing
		// whitespace.
		this.SetSpan(SpanExtensions.TrimTrailingWhitespace(span));
		this.SetSpanText(TextViewHelpers.GetTruncatedText(this.GetSpan()));
		this.SetEllipsis("...");
	}

	/// <summary>
	/// Lets the entry's start point differ from the text being previewed.
	/// </summary>
	public PreviewItem(SnapshotSpan startSpan, SnapshotSpan previewSpan, CommentCategory category)
	{
		this.SetOwner(category);
		this.StartPoint = startSpan.Start;
		this.SetSpan(previewSpan);
		this.SetSpanText(TextViewHelpers.GetTruncatedText(this.GetSpan()));
		this.SetEllipsis("...");
	}

	public CommentCategory GetOwner()
	{
		return this.owner;
	}

	public void SetOwner(CommentCategory value)
	{
		this.owner = value;
	}

	public SnapshotSpan GetSpan()
	{
		return this.span;
	}

	private void SetSpan(SnapshotSpan value)
	{
		this.span = value;
	}

	public string GetEllipsis()
	{
		return this.ellipsis;
	}

	private void SetEllipsis(string value)
	{
		this.ellipsis = value;
	}

	public string GetSpanText()
	{
		return this.spanText;
	}

	private void SetSpanText(string value)
	{
		this.spanText = value;
	}
}
