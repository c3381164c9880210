using EnvDTE;
using Microsoft.VisualStudio.Text;
using System;
using System.Linq;

/// <summary>
/// Information obtained from scanning the document.
/// </summary>
internal sealed class SearchEventArgs : EventArgs
{
    /// <summary>
    /// Span lists of the document.
    /// </summary>
    public SpanLists document;

    /// <summary>
    /// Symbol groups found.
    /// </summary>
    public SymbolGroups tags;

    /// <summary>
    /// The scan is complete.
    /// </summary>
    public bool isComplete;

    /// <summary>
    /// Params.
    /// </summary>
    /// <param name="document"></param>
    /// <param name="tags"></param>
    /// <param name="isComplete"></param>
    public SearchEventArgs(SpanLists document, SymbolGroups tags, bool isComplete)
    {
        // The fields are public and can be changed after construction by any handler of the event.
        this.document = document;
        this.tags = tags;
        this.isComplete = isComplete;
    }
}
