/*
 * Presents the CodeMap history options and moves them between CodeMap's default settings and the
 * page's controls. LoadSettings copies the stored values into the controls, and SaveSettings
 * writes them back and saves; any failure in either is only logged. Subscribers added through
 * AddChangedHandler, including the one passed to the constructor, are notified by
 * RaiseHistoryChanged only when a save changes the global history maximum. Toggling global history
 * instead marks the settings as changed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Features = SyvoRix.CodeSMART.Features;

internal sealed class HistorySettingsPage : OptionsPageBase
{
    #region Data

    /// <summary>
    /// Multicast list of history-changed subscribers. It is replaced only through compare-and-swap
    /// in AddChangedHandler and RemoveChangedHandler, and it is null while nobody is subscribed.
    /// </summary>
    private EventHandler<IndexEventArgs> historyChanged;

    private System.ComponentModel.IContainer components = null;
    private CheckBox chkEmphasizeAllTime;
    private Label lblForIn;
    private ComboBox cmbHighlightKind;
    private Label lblHighlightKindHistory;
    private NumericUpDown updownGlobalHistory;
    private NumericUpDown updownLocalHistory;
    private CheckBox chkShowGlobalHistory;
    private Label lblGlobalHistory2;
    private Label lblLocalHistory2;
    private Label lblGlobalHistory;
    private Label lblLocalHistory;

    #endregion

    #region INITIALIZATION
    public HistorySettingsPage(EventHandler<IndexEventArgs> e) : base("History")
    {
        InitializeComponent();
        AddChangedHandler(e);

        GetSearchableControls().AddRange(
            new List<Control> { this.lblLocalHistory, this.chkShowGlobalHistory, this.lblGlobalHistory, this.chkEmphasizeAllTime });
    }
    #endregion

    #region EVENT HELPER METHODS
    internal void AddChangedHandler(EventHandler<IndexEventArgs> e)
    {
        // Adds without a lock: the loop builds a combined delegate from a snapshot and swaps it in
        // only if the field still holds that snapshot. If another thread changed the field first,
        // CompareExchange returns the newer value and the loop retries, so concurrent adds or
        // removes are not lost.
        var temp = historyChanged;
        EventHandler<IndexEventArgs> compareValue;
        do
        {
            compareValue = temp;
            EventHandler<IndexEventArgs> value = (EventHandler<IndexEventArgs>)System.Delegate.Combine(compareValue, e);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<IndexEventArgs>>(ref historyChanged, value, compareValue);

        } while (temp != compareValue);

    }
    internal void RemoveChangedHandler(EventHandler<IndexEventArgs> e)
    {
        var temp = historyChanged;
        EventHandler<IndexEventArgs> compareValue;
        do
        {
            compareValue = temp;
            // Uses the same retry loop as adding; removing a handler that isn't subscribed leaves
            // the list unchanged.
            EventHandler<IndexEventArgs> value = (EventHandler<IndexEventArgs>)System.Delegate.Remove(compareValue, e);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<IndexEventArgs>>(ref historyChanged, value, compareValue);

        } while (temp != compareValue);

    }
    internal void RaiseHistoryChanged(int e)
    {
        // Reads the field once, so a concurrent removal can't turn it null between the check and
        // the call.
        var temp = historyChanged;
        if (temp != null)
            temp(this, new IndexEventArgs(e));
    }
    #endregion

    #region FORM EVENTS
    private void OptionsHistory_Load(object sender, EventArgs e)
    {
        AlignRow(lblLocalHistory, updownLocalHistory, lblLocalHistory2);
        AlignRow(lblGlobalHistory, updownGlobalHistory, lblGlobalHistory2);
        AlignRow(lblHighlightKindHistory, cmbHighlightKind);
    }

    #endregion

    #region PUBLIC METHODS
    public override void LoadSettings()
    {
        try
        {
            // NumericUpDown rejects values outside 1 to 20 with an exception, which skips every
            // later line and is only logged.
            updownLocalHistory.Value = Features.CodeMap.Settings.Default.CM_MaxLocalHistoryItems;
            updownGlobalHistory.Value = Features.CodeMap.Settings.Default.CM_MaxGlobalHistoryItems;
            chkEmphasizeAllTime.Checked = Features.CodeMap.Settings.Default.CM_UseAllTimeUsageData;

            chkShowGlobalHistory.Checked = Features.CodeMap.Settings.Default.CM_UseGlobalHistory;

            // Set explicitly because CheckedChanged doesn't fire when the loaded value equals the
            // checkbox's current state.
            lblGlobalHistory.Enabled = lblGlobalHistory2.Enabled = updownGlobalHistory.Enabled = chkShowGlobalHistory.Checked;

            // A stored kind of 100 shows as list entry 8; any other stored value is used directly
            // as the index, so 3 selects the fourth entry.
            if (Features.CodeMap.Settings.Default.CM_HistoryHighlightKind == 100)
            {
                cmbHighlightKind.SelectedIndex = 8;
            }
            else
            {
                cmbHighlightKind.SelectedIndex = Features.CodeMap.Settings.Default.CM_HistoryHighlightKind;
            }

        }
        catch (Exception defaultsEx)
        {
            DebugLog.LogException(defaultsEx);
        }
    }

    public override void SaveSettings()
    {
        try
        {
            Features.CodeMap.Settings.Default.CM_MaxLocalHistoryItems = (int)updownLocalHistory.Value;

            // Subscribers hear only about a changed global maximum and receive the new count;
            // going from 10 to 15 raises the event with 15.
            if ((int)updownGlobalHistory.Value != Features.CodeMap.Settings.Default.CM_MaxGlobalHistoryItems)
            {
                Features.CodeMap.Settings.Default.CM_MaxGlobalHistoryItems = (int)updownGlobalHistory.Value;
                RaiseHistoryChanged((int)updownGlobalHistory.Value);
            }

            if (chkShowGlobalHistory.Checked != Features.CodeMap.Settings.Default.CM_UseGlobalHistory)
            {
                Features.CodeMap.Settings.Default.CM_UseGlobalHistory = chkShowGlobalHistory.Checked;
                SetSettingsChanged(true);
            }

            Features.CodeMap.Settings.Default.CM_UseAllTimeUsageData = chkEmphasizeAllTime.Checked;


            if (cmbHighlightKind.SelectedIndex != Features.CodeMap.Settings.Default.CM_HistoryHighlightKind)
            {
                // Maps list entry 8 back to the stored value 100, the reverse of LoadSettings.
                Features.CodeMap.Settings.Default.CM_HistoryHighlightKind = cmbHighlightKind.SelectedIndex == 8 ? 100 : cmbHighlightKind.SelectedIndex;
            }

            // Not reached if any earlier step throws.
            Features.CodeMap.Settings.Default.Save();
        }
        catch (Exception saveEx)
        {
            DebugLog.LogException(saveEx);
        }

    }
    #endregion

    private void chkShowGlobalHistory_CheckedChanged(object sender, EventArgs e)
    {
        lblGlobalHistory.Enabled = updownGlobalHistory.Enabled = lblGlobalHistory2.Enabled = chkShowGlobalHistory.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.chkEmphasizeAllTime = new System.Windows.Forms.CheckBox();
        this.lblForIn = new System.Windows.Forms.Label();
        this.cmbHighlightKind = new System.Windows.Forms.ComboBox();
        this.lblHighlightKindHistory = new System.Windows.Forms.Label();
        this.updownGlobalHistory = new System.Windows.Forms.NumericUpDown();
        this.updownLocalHistory = new System.Windows.Forms.NumericUpDown();
        this.chkShowGlobalHistory = new System.Windows.Forms.CheckBox();
        this.lblGlobalHistory2 = new System.Windows.Forms.Label();
        this.lblLocalHistory2 = new System.Windows.Forms.Label();
        this.lblGlobalHistory = new System.Windows.Forms.Label();
        this.lblLocalHistory = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.updownGlobalHistory)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownLocalHistory)).BeginInit();
        this.SuspendLayout();
        // 
        // chkEmphasizeAllTime
        // 
        this.chkEmphasizeAllTime.AutoSize = true;
        this.chkEmphasizeAllTime.Location = new System.Drawing.Point(9, 212);
        this.chkEmphasizeAllTime.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkEmphasizeAllTime.Name = "chkEmphasizeAllTime";
        this.chkEmphasizeAllTime.Size = new System.Drawing.Size(477, 29);
        this.chkEmphasizeAllTime.TabIndex = 9;
        this.chkEmphasizeAllTime.Text = "Emphasize all-time most used code members";
        this.chkEmphasizeAllTime.UseVisualStyleBackColor = true;
        // 
        // lblForIn
        // 
        this.lblForIn.Location = new System.Drawing.Point(5, 293);
        this.lblForIn.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblForIn.Name = "lblForIn";
        this.lblForIn.Size = new System.Drawing.Size(972, 96);
        this.lblForIn.TabIndex = 10;
        this.lblForIn.Text = "For in-code background (i.e. item body background in the code editor) highlighting of history items, please see the \"Code Editor\" options category.";
        // 
        // cmbHighlightKind
        // 
        this.cmbHighlightKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbHighlightKind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmbHighlightKind.FormattingEnabled = true;
        this.cmbHighlightKind.Items.AddRange(new object[] {
            "Background: Gray",
            "Background: White",
            "Background: Red",
            "Background: Green",
            "Background: Blue",
            "Background: Yellow",
            "Background: Purple",
            "Clock Dial Image",
            "Background: Black (dark themes)",
            "None"});
        this.cmbHighlightKind.Location = new System.Drawing.Point(393, 159);
        this.cmbHighlightKind.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.cmbHighlightKind.Name = "cmbHighlightKind";
        this.cmbHighlightKind.Size = new System.Drawing.Size(425, 33);
        this.cmbHighlightKind.TabIndex = 8;
        this.cmbHighlightKind.Visible = false;
        // 
        // lblHighlightKindHistory
        // 
        this.lblHighlightKindHistory.AutoSize = true;
        this.lblHighlightKindHistory.Location = new System.Drawing.Point(5, 164);
        this.lblHighlightKindHistory.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblHighlightKindHistory.Name = "lblHighlightKindHistory";
        this.lblHighlightKindHistory.Size = new System.Drawing.Size(329, 25);
        this.lblHighlightKindHistory.TabIndex = 7;
        this.lblHighlightKindHistory.Text = "Highlight kind for items in history:";
        this.lblHighlightKindHistory.Visible = false;
        // 
        // updownGlobalHistory
        // 
        this.updownGlobalHistory.Location = new System.Drawing.Point(467, 128);
        this.updownGlobalHistory.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.updownGlobalHistory.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        this.updownGlobalHistory.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.updownGlobalHistory.Name = "updownGlobalHistory";
        this.updownGlobalHistory.Size = new System.Drawing.Size(72, 31);
        this.updownGlobalHistory.TabIndex = 5;
        this.updownGlobalHistory.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.updownGlobalHistory.Value = new decimal(new int[] { 10, 0, 0, 0 });
        // 
        // updownLocalHistory
        // 
        this.updownLocalHistory.Location = new System.Drawing.Point(417, 3);
        this.updownLocalHistory.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.updownLocalHistory.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        this.updownLocalHistory.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.updownLocalHistory.Name = "updownLocalHistory";
        this.updownLocalHistory.Size = new System.Drawing.Size(72, 31);
        this.updownLocalHistory.TabIndex = 1;
        this.updownLocalHistory.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.updownLocalHistory.Value = new decimal(new int[] { 10, 0, 0, 0 });
        // 
        // chkShowGlobalHistory
        // 
        this.chkShowGlobalHistory.AutoSize = true;
        this.chkShowGlobalHistory.Location = new System.Drawing.Point(9, 83);
        this.chkShowGlobalHistory.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkShowGlobalHistory.Name = "chkShowGlobalHistory";
        this.chkShowGlobalHistory.Size = new System.Drawing.Size(477, 29);
        this.chkShowGlobalHistory.TabIndex = 3;
        this.chkShowGlobalHistory.Text = "Show the 'Global Solution History' combo box";
        this.chkShowGlobalHistory.UseVisualStyleBackColor = true;
        this.chkShowGlobalHistory.CheckedChanged += new System.EventHandler(this.chkShowGlobalHistory_CheckedChanged);
        // 
        // lblGlobalHistory2
        // 
        this.lblGlobalHistory2.AutoSize = true;
        this.lblGlobalHistory2.Location = new System.Drawing.Point(552, 132);
        this.lblGlobalHistory2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblGlobalHistory2.Name = "lblGlobalHistory2";
        this.lblGlobalHistory2.Size = new System.Drawing.Size(69, 25);
        this.lblGlobalHistory2.TabIndex = 6;
        this.lblGlobalHistory2.Text = "(1-20)";
        // 
        // lblLocalHistory2
        // 
        this.lblLocalHistory2.AutoSize = true;
        this.lblLocalHistory2.Location = new System.Drawing.Point(501, 7);
        this.lblLocalHistory2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblLocalHistory2.Name = "lblLocalHistory2";
        this.lblLocalHistory2.Size = new System.Drawing.Size(69, 25);
        this.lblLocalHistory2.TabIndex = 2;
        this.lblLocalHistory2.Text = "(1-20)";
        // 
        // lblGlobalHistory
        // 
        this.lblGlobalHistory.AutoSize = true;
        this.lblGlobalHistory.Location = new System.Drawing.Point(43, 132);
        this.lblGlobalHistory.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblGlobalHistory.Name = "lblGlobalHistory";
        this.lblGlobalHistory.Size = new System.Drawing.Size(350, 25);
        this.lblGlobalHistory.TabIndex = 4;
        this.lblGlobalHistory.Text = "Global history item count (i.e. max):";
        // 
        // lblLocalHistory
        // 
        this.lblLocalHistory.AutoSize = true;
        this.lblLocalHistory.Location = new System.Drawing.Point(5, 7);
        this.lblLocalHistory.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblLocalHistory.Name = "lblLocalHistory";
        this.lblLocalHistory.Size = new System.Drawing.Size(340, 25);
        this.lblLocalHistory.TabIndex = 0;
        this.lblLocalHistory.Text = "Local history item count (i.e. max):";
        // 
        // HistorySettingsPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkEmphasizeAllTime);
        this.Controls.Add(this.lblForIn);
        this.Controls.Add(this.cmbHighlightKind);
        this.Controls.Add(this.lblHighlightKindHistory);
        this.Controls.Add(this.updownGlobalHistory);
        this.Controls.Add(this.updownLocalHistory);
        this.Controls.Add(this.chkShowGlobalHistory);
        this.Controls.Add(this.lblGlobalHistory2);
        this.Controls.Add(this.lblLocalHistory2);
        this.Controls.Add(this.lblGlobalHistory);
        this.Controls.Add(this.lblLocalHistory);
        this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "History";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OptionsHistory_Load);
        ((System.ComponentModel.ISupportInitialize)(this.updownGlobalHistory)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownLocalHistory)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
