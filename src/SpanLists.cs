/// <summary>
/// Carries three lists of code model elements: primary, secondary, and elements paired with a
/// string label. The constructor keeps the caller's list instances as given, without copying or
/// null checks.
/// </summary>
internal sealed class SpanLists
{
    // Members
    public System.Collections.Generic.List<CodeModelElement> primarySpans;
    public System.Collections.Generic.List<CodeModelElement> secondarySpans;
    public System.Collections.Generic.List<System.Tuple<CodeModelElement, string>> labeledSpans;

    // Methods
    public SpanLists(System.Collections.Generic.List<CodeModelElement> primary, System.Collections.Generic.List<CodeModelElement> secondary, System.Collections.Generic.List<System.Tuple<CodeModelElement, string>> labeled)
    {
        this.primarySpans = primary;
        this.secondarySpans = secondary;
        this.labeledSpans = labeled;
    }
}
