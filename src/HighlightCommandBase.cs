/*
 * The base for editor commands that add markers of one kind. It needs an active text view and gets
 * its marker provider from the settings page. It marks the selection, or the caret span, or else
 * the caret's line without its leading whitespace. The Full kind takes its own path. Exceptions
 * are logged, and the base command then runs, except when no view is open.
 */
using System;
using System.Windows;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;

internal class HighlightCommandBase : OleCommandBase
{
    #region Constructors + parameters

    MarkerKind                    m_kind;
    CodeHighlightingSettingsPage  m_page;

    protected HighlightCommandBase(CodeHighlightingSettingsPage page, int cmdId, MarkerKind kind) : base(cmdId)
    {
        SetEditorHost(page);
        m_kind = kind;
    }

    protected CodeHighlightingSettingsPage GetEditorHost()
    {
        return m_page;
    }

    void SetEditorHost(CodeHighlightingSettingsPage page)
    {
        m_page = page;
    }

    #endregion

    #region Event handlers
    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        try
        {
            ITextView view = PackageServices.GetActiveTextView();
            if (view == null)
            {
                MessageBox.Show("Code highlighting requires a code document to be open", "CodeSMART", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            MarkerSpansProvider marker = GetEditorHost().GetActiveCodeMarker();
            if (marker != null)
            {
                if (m_kind == MarkerKind.Full)
                {
                    // Full removes the markers at the selection or caret.
                    marker.GetSelectionOrCaretSpan();
                }
                else if (view.Selection.IsEmpty)
                {
                    // If no marker can be added at the caret, the caret's line is selected, minus
                    // its leading whitespace, and marked instead.
                    if (!marker.AddCaretSpan(m_kind).HasValue)
                    {
                        SnapshotPoint caret = view.Caret.Position.BufferPosition;
                        ITextViewLine line = view.GetTextViewLineContainingBufferPosition(caret);
                        int lineStart = line.Start.Position;
                        int lineLength = line.End.Position - lineStart;
                        // Example: the line "    foo();" starts at 40 with length 10. The trimmed
                        // length is 6, so the selection is (44, 6).
                        int trimmedLength = view.TextBuffer.CurrentSnapshot.GetText(lineStart, lineLength).TrimStart().Length;
                        view.Selection.Select(new SnapshotSpan(view.TextBuffer.CurrentSnapshot, new Span(lineStart + lineLength - trimmedLength, trimmedLength)), false);
                        // A blank line gives an empty selection, so nothing is marked.
                        if (!view.Selection.IsEmpty)
                            marker.AddSelectionSpan(m_kind);
                        // Puts the caret back where it was before the temporary selection moved
                        // it.
                        view.Caret.MoveTo(caret);
                    }
                }
                else
                {
                    marker.AddSelectionSpan(m_kind);
                }
            }
        }
        catch ( Exception ex )
        {
            DebugLog.LogException( ex );
        }

        base.ExecuteCommand(e);
    }

    #endregion
}
