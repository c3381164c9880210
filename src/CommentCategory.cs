/// <summary>
/// Kind of a code-flow block or of one of its preview lines, for both languages.
/// </summary>
internal enum CommentCategory
{
    Type,
    Method,
    Accessor,
    Property,
    Event,
    If,
    ElseIf,
    Else,
    Conditional,
    Switch,
    Case,
    Default,
    For,
    ForEach,
    ForNext,
    While,
    Do,
    DoWhile,
    DoUntil,
    DoLoop,
    Using,
    Lock,
    Try,
    Catch,
    Finally,
    ExceptionFilter
}
