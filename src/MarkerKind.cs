/// <summary>
/// Colour of a code marker. The six colours index MarkerSpansProvider's span lists (0 to 5). The
/// selection popup shows them in the order Yellow, Green, Cyan, Magenta, Red, Gray, and the
/// highlight commands 8208 to 8213 use the same order. Full (command 8217) removes the markers at
/// the selection or caret; None clears the markers in a span without adding one.
/// </summary>
internal enum MarkerKind
{
    None = -1,
    Cyan = 0,
    Green = 1,
    Magenta = 2,
    Yellow = 3,
    Red = 4,
    Gray = 5,
    Full = 6,
    Blue = Cyan,
    Purple = Magenta
}
