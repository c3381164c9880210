/// <summary>
/// Where a document's code model comes from. Disable: a live buffer parsed in the background,
/// its spans tracked through edits; Dte: parsed on request on the calling thread, from the buffer
/// when there is one, else from the file; Static: spans are kept as parsed and not tracked.
/// </summary>
internal enum ContextMode
{
    Disable,
    Dte,
    Static
}
