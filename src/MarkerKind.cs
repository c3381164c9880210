/// <summary>
/// Colour of a code marker. The six colours index MarkerSpansProvider's span lists (0 to 5);
/// Marker1 to Marker6 are the selection popup's colours in its order, and the highlight commands
/// 8208 to 8213 use the same order. Full asks for the marked span at the caret; None clears.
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
    Purple = Magenta,
    Marker1 = Yellow,
    Marker2 = Green,
    Marker3 = Cyan,
    Marker4 = Magenta,
    Marker5 = Red,
    Marker6 = Gray,
    Product = Cyan,
    CodeHighlight = Magenta,
    Separator = Red
}
