/*
 * An options page for the sort order of code map items. Sorting is either "as in code" or "by
 * name". The grouping, placement and ignore-case options are enabled only for "by name".
 * LoadSettings maps the stored values onto the controls, and SaveSettings writes them back and
 * saves. A change handler on the "by name" button keeps the dependent options enabled or disabled
 * as the choice changes.
 */
#region Imports...

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

internal sealed class SortingOptionsPage : OptionsPageBase
{
    #region Variables...

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox chkIgnoreCase;
    private System.Windows.Forms.CheckBox chkPlaceClassesAtTop;
    private System.Windows.Forms.CheckBox chkPlaceRegionsAtTop;
    private System.Windows.Forms.CheckBox chkGroupByItemKind;
    private System.Windows.Forms.CheckBox chkGroupByItemScope;
    private System.Windows.Forms.RadioButton radSortByName;
    private System.Windows.Forms.RadioButton radSortAsInCode;
    private System.Windows.Forms.Label lblSort;

    #endregion

    #region Constructors/Destructors...

    public SortingOptionsPage()
      : base("Sorting")
    {
        this.InitializeComponent();

        this.GetSearchableControls().AddRange(new List<Control>
            {
              this.lblSort, this.radSortAsInCode, this.radSortByName, this.chkGroupByItemKind, 
              this.chkGroupByItemScope, this.chkPlaceRegionsAtTop, this.chkPlaceClassesAtTop, 
              this.chkIgnoreCase
            });
    }

    #endregion

    #region Overriden...

    public override void LoadSettings()
    {
        try
        {
            // A stored CM_Sort of 0 means "as in code"; any other value selects "by name".
            // Checking "by name" on the next line raises its CheckedChanged handler, which enables
            // the dependent boxes.
            this.radSortAsInCode.Checked = (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Sort == 0);
            this.radSortByName.Checked = !this.radSortAsInCode.Checked;

            this.chkGroupByItemKind.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_GroupByItemKind;
            this.chkGroupByItemScope.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_GroupByItemScope;
            this.chkPlaceRegionsAtTop.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_PlaceRegionsAtTop;
            this.chkPlaceClassesAtTop.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_PlaceClassesAtTop;
            this.chkIgnoreCase.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_SortingIgnoreCase;

            // Disables the dependent boxes explicitly. When "as in code" is already checked, no
            // change event fires, and a reload after switching to "by name" would otherwise leave
            // the boxes enabled.
            if (!this.radSortByName.Checked)
            {
                this.chkIgnoreCase.Enabled = this.chkPlaceClassesAtTop.Enabled =
                  this.chkPlaceRegionsAtTop.Enabled = this.chkGroupByItemScope.Enabled =
                  this.chkGroupByItemKind.Enabled = false;
            }
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    public override void SaveSettings()
    {
        try
        {
            // CM_Sort is written only when the mode changes, so a stored nonzero value survives
            // while "by name" stays selected. For example, with a stored 2 and "by name" checked,
            // both sides are false, and 2 is kept.
            if (this.radSortAsInCode.Checked != (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Sort == 0))
            {
                SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Sort = (this.radSortAsInCode.Checked) ? 0 : 1;
            }

            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_GroupByItemKind = this.chkGroupByItemKind.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_GroupByItemScope = this.chkGroupByItemScope.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_PlaceRegionsAtTop = this.chkPlaceRegionsAtTop.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_PlaceClassesAtTop = this.chkPlaceClassesAtTop.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_SortingIgnoreCase = this.chkIgnoreCase.Checked;

            // Persists the in-memory settings assigned above.
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.Save();
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    #endregion

    #region Event Handlers...

    private void HandleSortingChange_CheckedChanged(object sender, EventArgs e)
    {
        // Hooked only to the "by name" button. It fires when that button is checked and when it is
        // unchecked, so it handles both directions.
        this.chkGroupByItemKind.Enabled = this.chkGroupByItemScope.Enabled = this.chkPlaceRegionsAtTop.Enabled =
          this.chkPlaceClassesAtTop.Enabled = this.chkIgnoreCase.Enabled = this.radSortByName.Checked;
    }

    #endregion

    #region IDisposable Members...

    protected override void Dispose(bool disposing)
    {
        // Releases the designer's component container before base disposal runs.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code...

    /// <summary> 
    ///  Required method for Designer support - do not modify 
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.chkIgnoreCase = new System.Windows.Forms.CheckBox();
        this.chkPlaceClassesAtTop = new System.Windows.Forms.CheckBox();
        this.chkPlaceRegionsAtTop = new System.Windows.Forms.CheckBox();
        this.chkGroupByItemKind = new System.Windows.Forms.CheckBox();
        this.chkGroupByItemScope = new System.Windows.Forms.CheckBox();
        this.radSortByName = new System.Windows.Forms.RadioButton();
        this.radSortAsInCode = new System.Windows.Forms.RadioButton();
        this.lblSort = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // chkIgnoreCase
        // 
        this.chkIgnoreCase.AutoSize = true;
        this.chkIgnoreCase.Enabled = false;
        this.chkIgnoreCase.Location = new System.Drawing.Point(76, 333);
        this.chkIgnoreCase.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkIgnoreCase.Name = "chkIgnoreCase";
        this.chkIgnoreCase.Size = new System.Drawing.Size(284, 29);
        this.chkIgnoreCase.TabIndex = 7;
        this.chkIgnoreCase.Text = "Ignore case when sorting";
        this.chkIgnoreCase.UseVisualStyleBackColor = true;
        // 
        // chkPlaceClassesAtTop
        // 
        this.chkPlaceClassesAtTop.AutoSize = true;
        this.chkPlaceClassesAtTop.Enabled = false;
        this.chkPlaceClassesAtTop.Location = new System.Drawing.Point(76, 288);
        this.chkPlaceClassesAtTop.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkPlaceClassesAtTop.Name = "chkPlaceClassesAtTop";
        this.chkPlaceClassesAtTop.Size = new System.Drawing.Size(537, 29);
        this.chkPlaceClassesAtTop.TabIndex = 6;
        this.chkPlaceClassesAtTop.Text = "Place inner types at the top instead of at the bottom";
        this.chkPlaceClassesAtTop.UseVisualStyleBackColor = true;
        // 
        // chkPlaceRegionsAtTop
        // 
        this.chkPlaceRegionsAtTop.AutoSize = true;
        this.chkPlaceRegionsAtTop.Enabled = false;
        this.chkPlaceRegionsAtTop.Location = new System.Drawing.Point(76, 243);
        this.chkPlaceRegionsAtTop.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkPlaceRegionsAtTop.Name = "chkPlaceRegionsAtTop";
        this.chkPlaceRegionsAtTop.Size = new System.Drawing.Size(502, 29);
        this.chkPlaceRegionsAtTop.TabIndex = 5;
        this.chkPlaceRegionsAtTop.Text = "Place regions at the top instead of at the bottom";
        this.chkPlaceRegionsAtTop.UseVisualStyleBackColor = true;
        // 
        // chkGroupByItemKind
        // 
        this.chkGroupByItemKind.AutoSize = true;
        this.chkGroupByItemKind.Enabled = false;
        this.chkGroupByItemKind.Location = new System.Drawing.Point(76, 197);
        this.chkGroupByItemKind.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkGroupByItemKind.Name = "chkGroupByItemKind";
        this.chkGroupByItemKind.Size = new System.Drawing.Size(764, 29);
        this.chkGroupByItemKind.TabIndex = 4;
        this.chkGroupByItemKind.Text = "Group by item kind (constructors first, then events, properties, methods etc)";
        this.chkGroupByItemKind.UseVisualStyleBackColor = true;
        // 
        // chkGroupByItemScope
        // 
        this.chkGroupByItemScope.AutoSize = true;
        this.chkGroupByItemScope.Enabled = false;
        this.chkGroupByItemScope.Location = new System.Drawing.Point(76, 152);
        this.chkGroupByItemScope.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkGroupByItemScope.Name = "chkGroupByItemScope";
        this.chkGroupByItemScope.Size = new System.Drawing.Size(591, 29);
        this.chkGroupByItemScope.TabIndex = 3;
        this.chkGroupByItemScope.Text = "Group by item scope (public items first, private items last)";
        this.chkGroupByItemScope.UseVisualStyleBackColor = true;
        // 
        // radSortByName
        // 
        this.radSortByName.AutoSize = true;
        this.radSortByName.Location = new System.Drawing.Point(36, 101);
        this.radSortByName.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.radSortByName.Name = "radSortByName";
        this.radSortByName.Size = new System.Drawing.Size(371, 29);
        this.radSortByName.TabIndex = 2;
        this.radSortByName.TabStop = true;
        this.radSortByName.Text = "By name, eventually with grouping";
        this.radSortByName.UseVisualStyleBackColor = true;
        this.radSortByName.CheckedChanged += new System.EventHandler(this.HandleSortingChange_CheckedChanged);
        // 
        // radSortAsInCode
        // 
        this.radSortAsInCode.AutoSize = true;
        this.radSortAsInCode.Checked = true;
        this.radSortAsInCode.Location = new System.Drawing.Point(36, 52);
        this.radSortAsInCode.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.radSortAsInCode.Name = "radSortAsInCode";
        this.radSortAsInCode.Size = new System.Drawing.Size(144, 29);
        this.radSortAsInCode.TabIndex = 1;
        this.radSortAsInCode.TabStop = true;
        this.radSortAsInCode.Text = "As in code";
        this.radSortAsInCode.UseVisualStyleBackColor = true;
        // 
        // lblSort
        // 
        this.lblSort.AutoSize = true;
        this.lblSort.Location = new System.Drawing.Point(5, 7);
        this.lblSort.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblSort.Name = "lblSort";
        this.lblSort.Size = new System.Drawing.Size(114, 25);
        this.lblSort.TabIndex = 0;
        this.lblSort.Text = "Sort items:";
        // 
        // Sorting
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkIgnoreCase);
        this.Controls.Add(this.chkPlaceClassesAtTop);
        this.Controls.Add(this.chkPlaceRegionsAtTop);
        this.Controls.Add(this.chkGroupByItemKind);
        this.Controls.Add(this.chkGroupByItemScope);
        this.Controls.Add(this.radSortByName);
        this.Controls.Add(this.radSortAsInCode);
        this.Controls.Add(this.lblSort);
        this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "Sorting";
        this.Size = new System.Drawing.Size(1000, 700);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
