/// <summary>
/// The action a text span is handed on for: go to the element's end, or one of the clipboard and
/// selection actions on its text.
/// </summary>
internal enum ClipboardSource
{
    GoToEndTag,
    Cut,
    Copy,
    Delete,
    Select
}
