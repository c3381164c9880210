/*
 * Holds one classification result for a text line: the classification type, the span it was
 * computed from and the span on the line it applies to. The line itself is kept by the base class.
 * Values are set through private setters in the constructor and only read afterwards.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;

internal sealed class LineClassification
: LineSpanHolder
{
    private IClassificationType classificationType;
    private SnapshotSpan sourceSpan;
    private SnapshotSpan lineSpan;

    public LineClassification(
        IClassificationType classificationType,
        SnapshotSpan sourceSpan,
        SnapshotSpan lineSpan,
        ITextSnapshotLine line
        )
        : base(line)
    {
        this.SetClassification(classificationType);
        this.SetSourceSpan(sourceSpan);
        this.SetLineSpan(lineSpan);
    }


    public IClassificationType GetClassification()
    {
        return this.classificationType;
    }
    void SetClassification(IClassificationType value)
    {
        this.classificationType = value;
    }
    public SnapshotSpan GetSourceSpan()
    {
        return this.sourceSpan;
    }
    void SetSourceSpan(SnapshotSpan value)
    {
        this.sourceSpan = value;
    }
    public SnapshotSpan GetLineSpan()
    {
        return this.lineSpan;
    }
    void SetLineSpan(SnapshotSpan value)
    {
        this.lineSpan = value;
    }

}
