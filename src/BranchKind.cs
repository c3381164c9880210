/// <summary>
/// Group of code-flow lines sharing one brush and dash style.
/// </summary>
internal enum BranchKind
{
    TypeBody,
    MemberBody,
    SelectionIf,
    SelectionSwitch,
    IterationFor,
    IterationWhileDo,
    ExceptionHandling,
    Other
}
