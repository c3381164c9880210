/// <summary>
/// Kind of a rich-comment separator line: a header level or the colour the letter after the
/// line's marker names; None suppresses the line.
/// </summary>
internal enum HeaderLevel
{
    None,
    Level2,
    Red,
    Green,
    Gray,
    Blue,
    Cyan,
    Magenta,
    Yellow,
    Black,
    White
}
