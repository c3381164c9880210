/*
 * Context command that jumps to the next search match inside the category of the host helper's
 * first value, and shows itself only when that value's text differs from its category.
 */
using System;

sealed class GoToNextMatchItem
   : ContextualCommandBase {
    #region Construction

    public GoToNextMatchItem(
       SuperFindPackage aPackage
   ) : base(aPackage, 12864, true, true, false) {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Base logic runs first, so this only narrows Visible and, when the command is still visible,
    /// names the category in the caption.
    /// </summary>
    protected override void UpdateEnabledState() {
        base.UpdateEnabledState();
        try {
            if (Visible) {
                TreeNodeItem regname = GetHost().GetHelper().GetFirstValue();
                Visible = !regname.Text.Equals(regname.Category());
                if (Visible)
                    Text = string.Format("Go To Next Match Found In {0}", regname == null ? "This Whole Word" : string.Format("'{0}'", regname.Category()));
            }
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    protected override void ExecuteCommand(EventArgs e) {
        base.ExecuteCommand(e);
        try {
            // Selects the item first, then asks the session for the next edge match limited to
            // that item's category.
            GetHost().SelectItem(GetHost().GetHelper().GetFirstValue());
            GetHost().SearchSession().SelectEdgeMatch(SearchDirection.Next, false, GetHost().GetHelper().GetFirstValue().Category());
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    #endregion
}
