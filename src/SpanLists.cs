internal sealed class SpanLists
{
    // Members
    public System.Collections.Generic.List<CodeElement2> primarySpans;
    public System.Collections.Generic.List<CodeElement2> secondarySpans;
    public System.Collections.Generic.List<System.Tuple<CodeElement2, string>> labeledSpans;

    // Methods
    public SpanLists(System.Collections.Generic.List<CodeElement2> primary, System.Collections.Generic.List<CodeElement2> secondary, System.Collections.Generic.List<System.Tuple<CodeElement2, string>> labeled)
    {
        // Lists are stored by reference, not copied, so later changes by the caller show through.
        this.primarySpans = primary;
        this.secondarySpans = secondary;
        this.labeledSpans = labeled;
    }
}
