/// <summary>
/// Level of a DebugLog line; its number is written at the start of each line.
/// </summary>
internal enum LogLevel
{
    Default,
    Error,
    Warning,
    Info,
    Debug,
    Verbose,
    P,
    PrintTags
}
