using System.Collections.Generic;

/// <summary>
/// Styling result of one comment span: the text after a line marker (source), the inline markup
/// items, and the separator line that replaces the comment (selection). Any part may be missing.
/// </summary>
internal sealed class SearchSession
{
	private ClassifiedLineSpan source;
	private List<LineClassification> items = new List<LineClassification>();
	private LineItemTag selection;

	public SearchSession(ClassifiedLineSpan source)
	{
		this.source = source;
	}

	/// <summary>
	/// The marker span and the classified text after it; null when the line has no marker.
	/// </summary>
	public ClassifiedLineSpan GetSource()
	{
		return source;
	}

	/// <summary>
	/// Inline markup items (emphasis, strong, strikethrough, underline), filled in place.
	/// </summary>
	public List<LineClassification> GetItems()
	{
		return items;
	}

	/// <summary>
	/// The separator line of the comment; null when the comment is no separator.
	/// </summary>
	public LineItemTag GetSelection()
	{
		return selection;
	}

	public void SetSelection(LineItemTag value)
	{
		selection = value;
	}
}
