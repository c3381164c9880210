using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;

/// <summary>
/// Classified span of a line.
/// </summary>
internal sealed class ClassifiedLineSpan : LineSpanHolder
{
    /// <summary>
    /// Token type.
    /// </summary>
    private IClassificationType classification;

    /// <summary>
    /// Resulting span - a snapshot for use with Tags for the View.
    /// </summary>
    private SnapshotSpan snapSpan;

    /// <summary>
    /// Ctor - complete result.
    /// </summary>
    /// <param name="classification">Classification.</param>
    /// <param name="snapshotSpan">Span.</param>
    /// <param name="snapshotLine">Line.</param>
    public ClassifiedLineSpan(IClassificationType classification, SnapshotSpan snapshotSpan, ITextSnapshotLine snapshotLine) : base(snapshotLine)
    {
        // The span is stored as given and is not checked against the line passed to the base
        // class.
        SetClassification(classification);
        SetLineSpan(snapshotSpan);
    }

    /// <summary>
    /// Get the classification.
    /// </summary>
    /// <returns></returns>
    public IClassificationType GetClassification()
    {
        return classification;
    }

    /// <summary>
    /// Set the classification.
    /// </summary>
    /// <param name="value"></param>
    private void SetClassification(IClassificationType value)
    {
        classification = value;
    }

    /// <summary>
    /// Get the snapshot span.
    /// </summary>
    /// <returns></returns>
    public SnapshotSpan GetLineSpan()
    {
        return snapSpan;
    }

    /// <summary>
    /// Set the snapshot span.
    /// </summary>
    /// <param name="value"></param>
    private void SetLineSpan(SnapshotSpan value)
    {
        snapSpan = value;
    }
}
