/// <summary>
/// Parse state of a document. Idle is the default before any parser is set; Active once a parser
/// is attached; Parsing during the first parse; Refreshing during a re-parse after an edit; Ready
/// once a parse or refresh has finished and the code model can be read.
/// </summary>
internal enum TrackerState
{
    Idle,
    Active,
    Parsing,
    Refreshing,
    Ready
}
