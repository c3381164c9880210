using Microsoft.VisualStudio.Text;

/// <summary>
/// Code model of one snapshot of a buffer, parsed on request on the calling thread; its spans are
/// those of that snapshot and are not tracked. ParserRegistry keeps one per view and snapshot.
/// </summary>
internal sealed class PresenterHost : EditorDocumentBase
{
    private readonly ITextSnapshot snapshot;

    public PresenterHost(ITextBuffer buffer)
    {
        SetTextBuffer(buffer);
        snapshot = buffer.CurrentSnapshot;
        SetContextProvider(ContextMode.Dte);
        SetTagParser(CodeElementSpans.GetSourceLanguage(buffer));
        if (GetTagParser() == LanguageKind.CSharp)
        {
            editorService = new CSharpCodeFlowParser(buffer, this);
        }
        else if (GetTagParser() == LanguageKind.VisualBasic)
        {
            editorService = new VisualBasicCodeFlowBuilder(buffer, this);
        }
    }

    /// <summary>
    /// The snapshot the code model was built from.
    /// </summary>
    public ITextSnapshot GetSnapshot()
    {
        return snapshot;
    }
}
