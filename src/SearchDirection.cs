/// <summary>
/// Direction of a move through search results; the three pairs of names are one direction each.
/// </summary>
internal enum SearchDirection
{
    Next,
    Previous,
    Forward = Next,
    Backward = Previous,
    Down = Next,
    Up = Previous
}
