/*
 * Command handler with id 8193 that attaches the active text view to the shared CodeMapState.
 */
using System;
#pragma warning disable 1591

internal sealed class EditorCommandHandler : OleCommandBase
{
    private CodeMapState m_state;

    public EditorCommandHandler(CodeMapState state)
        : base(8193)
    {
        SetTarget(state);
    }

    protected CodeMapState GetTarget()
    {
        return m_state;
    }

    private void SetTarget(CodeMapState state)
    {
        m_state = state;
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        // The view is attached before the base handling runs.
        GetTarget().AttachView(PackageServices.GetActiveTextView());
        base.ExecuteCommand(e);
    }
}
