/*
 * A General options page whose designer layout holds a single label.
 */
using System.Collections.Generic;
using System.Windows.Forms;

sealed partial class GeneralOptionsPanel : OptionsPageBase
{
    public GeneralOptionsPanel() : base("General")
    {
        InitializeComponent();
        // An empty list is added, so the page offers no controls to the options search.
        GetSearchableControls().AddRange(new List<Control>());
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
