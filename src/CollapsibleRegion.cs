/*
 * Pairs a snapshot span with a name and a label; Collapsible starts null and is set later, and
 * only Span and Collapsible can change after construction.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Outlining;

internal sealed class CollapsibleRegion
{
    private CollapsibleRegion()
    {
    }

    public CollapsibleRegion(SnapshotSpan span, string name, string label)
    {
        Span = span;
        Name = name;
        Label = label;
    }

    public SnapshotSpan Span { get; set; }

    public ICollapsible Collapsible { get; set; }

    public string Name { get; private set; }

    public string Label { get; private set; }
}
