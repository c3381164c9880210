/// <summary>
/// The kind of message the code map pane shows at its top: information, a problem, or an error.
/// </summary>
internal enum MessageKind
{
    Info,
    Problem,
    Error
}
