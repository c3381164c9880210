sealed partial class CodeMapGeneralPage
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.chkExpandMethodOnNavigate = new System.Windows.Forms.CheckBox();
        this.chkEnableForVB = new System.Windows.Forms.CheckBox();
        this.chkEnableForCS = new System.Windows.Forms.CheckBox();
        this.lblLang = new System.Windows.Forms.Label();
        this.lblAutoHideShowOnlyOnLabelHover = new System.Windows.Forms.Label();
        this.chkAutoHideShowOnlyOnLabelHover = new System.Windows.Forms.CheckBox();
        this.chkDoNotAutohide = new System.Windows.Forms.CheckBox();
        this.chkAutoHide = new System.Windows.Forms.CheckBox();
        this.cmbSide = new System.Windows.Forms.ComboBox();
        this.lblSide = new System.Windows.Forms.Label();
        this.lblCheckThis = new System.Windows.Forms.Label();
        this.chkStoreToProjectFolder = new System.Windows.Forms.CheckBox();
        this.chkFullRebuildAtSave = new System.Windows.Forms.CheckBox();
        this.chkSingleClickNavigation = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // chkExpandMethodOnNavigate
        // 
        this.chkExpandMethodOnNavigate.AutoSize = true;
        this.chkExpandMethodOnNavigate.Location = new System.Drawing.Point(9, 393);
        this.chkExpandMethodOnNavigate.Margin = new System.Windows.Forms.Padding(5);
        this.chkExpandMethodOnNavigate.Name = "chkExpandMethodOnNavigate";
        this.chkExpandMethodOnNavigate.Size = new System.Drawing.Size(638, 29);
        this.chkExpandMethodOnNavigate.TabIndex = 10;
        this.chkExpandMethodOnNavigate.Text = "Expand function or property upon navigating to it (if collapsed)";
        this.chkExpandMethodOnNavigate.UseVisualStyleBackColor = true;
        // 
        // chkEnableForVB
        // 
        this.chkEnableForVB.AutoSize = true;
        this.chkEnableForVB.Location = new System.Drawing.Point(564, 5);
        this.chkEnableForVB.Margin = new System.Windows.Forms.Padding(5);
        this.chkEnableForVB.Name = "chkEnableForVB";
        this.chkEnableForVB.Size = new System.Drawing.Size(162, 29);
        this.chkEnableForVB.TabIndex = 2;
        this.chkEnableForVB.Text = "Visual Basic";
        this.chkEnableForVB.UseVisualStyleBackColor = true;
        // 
        // chkEnableForCS
        // 
        this.chkEnableForCS.AutoSize = true;
        this.chkEnableForCS.Location = new System.Drawing.Point(476, 5);
        this.chkEnableForCS.Margin = new System.Windows.Forms.Padding(5);
        this.chkEnableForCS.Name = "chkEnableForCS";
        this.chkEnableForCS.Size = new System.Drawing.Size(71, 29);
        this.chkEnableForCS.TabIndex = 1;
        this.chkEnableForCS.Text = "C#";
        this.chkEnableForCS.UseVisualStyleBackColor = true;
        // 
        // lblLang
        // 
        this.lblLang.AutoSize = true;
        this.lblLang.Location = new System.Drawing.Point(5, 7);
        this.lblLang.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblLang.Name = "lblLang";
        this.lblLang.Size = new System.Drawing.Size(395, 25);
        this.lblLang.TabIndex = 0;
        this.lblLang.Text = "Process documents in these languages:";
        // 
        // lblAutoHideShowOnlyOnLabelHover
        // 
        this.lblAutoHideShowOnlyOnLabelHover.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblAutoHideShowOnlyOnLabelHover.Location = new System.Drawing.Point(74, 253);
        this.lblAutoHideShowOnlyOnLabelHover.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblAutoHideShowOnlyOnLabelHover.Name = "lblAutoHideShowOnlyOnLabelHover";
        this.lblAutoHideShowOnlyOnLabelHover.Size = new System.Drawing.Size(900, 91);
        this.lblAutoHideShowOnlyOnLabelHover.TabIndex = 8;
        this.lblAutoHideShowOnlyOnLabelHover.Text = "(that is, instead of showing it when hovering anywhere over the collapsed CodeMAP" +
" vertical bar)";
        // 
        // chkAutoHideShowOnlyOnLabelHover
        // 
        this.chkAutoHideShowOnlyOnLabelHover.AutoSize = true;
        this.chkAutoHideShowOnlyOnLabelHover.Location = new System.Drawing.Point(44, 219);
        this.chkAutoHideShowOnlyOnLabelHover.Margin = new System.Windows.Forms.Padding(5);
        this.chkAutoHideShowOnlyOnLabelHover.Name = "chkAutoHideShowOnlyOnLabelHover";
        this.chkAutoHideShowOnlyOnLabelHover.Size = new System.Drawing.Size(672, 29);
        this.chkAutoHideShowOnlyOnLabelHover.TabIndex = 7;
        this.chkAutoHideShowOnlyOnLabelHover.Text = "Show CodeMAP only when hovering the vertical \"CodeMAP\" label";
        this.chkAutoHideShowOnlyOnLabelHover.UseVisualStyleBackColor = true;
        // 
        // chkDoNotAutohide
        // 
        this.chkDoNotAutohide.AutoSize = true;
        this.chkDoNotAutohide.Location = new System.Drawing.Point(45, 176);
        this.chkDoNotAutohide.Margin = new System.Windows.Forms.Padding(5);
        this.chkDoNotAutohide.Name = "chkDoNotAutohide";
        this.chkDoNotAutohide.Size = new System.Drawing.Size(510, 29);
        this.chkDoNotAutohide.TabIndex = 6;
        this.chkDoNotAutohide.Text = "Do not autohide if CodeMAP has keyboard focus";
        this.chkDoNotAutohide.UseVisualStyleBackColor = true;
        // 
        // chkAutoHide
        // 
        this.chkAutoHide.AutoSize = true;
        this.chkAutoHide.Location = new System.Drawing.Point(9, 128);
        this.chkAutoHide.Margin = new System.Windows.Forms.Padding(5);
        this.chkAutoHide.Name = "chkAutoHide";
        this.chkAutoHide.Size = new System.Drawing.Size(238, 29);
        this.chkAutoHide.TabIndex = 5;
        this.chkAutoHide.Text = "Auto hide CodeMAP";
        this.chkAutoHide.UseVisualStyleBackColor = true;
        this.chkAutoHide.CheckedChanged += new System.EventHandler(this.chkAutoHide_CheckedChanged);
        // 
        // cmbSide
        // 
        this.cmbSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbSide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmbSide.FormattingEnabled = true;
        this.cmbSide.Items.AddRange(new object[] {
        "Left",
        "Right"});
        this.cmbSide.Location = new System.Drawing.Point(532, 65);
        this.cmbSide.Margin = new System.Windows.Forms.Padding(5);
        this.cmbSide.Name = "cmbSide";
        this.cmbSide.Size = new System.Drawing.Size(121, 33);
        this.cmbSide.TabIndex = 4;
        // 
        // lblSide
        // 
        this.lblSide.AutoSize = true;
        this.lblSide.Location = new System.Drawing.Point(5, 72);
        this.lblSide.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblSide.Name = "lblSide";
        this.lblSide.Size = new System.Drawing.Size(463, 25);
        this.lblSide.TabIndex = 3;
        this.lblSide.Text = "Show CodeMAP on this side of the code editor:";
        // 
        // lblCheckThis
        // 
        this.lblCheckThis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblCheckThis.Location = new System.Drawing.Point(39, 569);
        this.lblCheckThis.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblCheckThis.Name = "lblCheckThis";
        this.lblCheckThis.Size = new System.Drawing.Size(941, 40);
        this.lblCheckThis.TabIndex = 13;
        this.lblCheckThis.Text = "(insures that history, color labeled items etc. are remembered when moving projec" +
"ts)";
        // 
        // chkStoreToProjectFolder
        // 
        this.chkStoreToProjectFolder.AutoSize = true;
        this.chkStoreToProjectFolder.Location = new System.Drawing.Point(9, 535);
        this.chkStoreToProjectFolder.Margin = new System.Windows.Forms.Padding(5);
        this.chkStoreToProjectFolder.Name = "chkStoreToProjectFolder";
        this.chkStoreToProjectFolder.Size = new System.Drawing.Size(849, 29);
        this.chkStoreToProjectFolder.TabIndex = 12;
        this.chkStoreToProjectFolder.Text = "Project-specific data (file  with \'vs10x\' extension) should be stored at project" +
" location";
        this.chkStoreToProjectFolder.UseVisualStyleBackColor = true;
        // 
        // chkFullRebuildAtSave
        // 
        this.chkFullRebuildAtSave.AutoSize = true;
        this.chkFullRebuildAtSave.Location = new System.Drawing.Point(9, 463);
        this.chkFullRebuildAtSave.Margin = new System.Windows.Forms.Padding(5);
        this.chkFullRebuildAtSave.Name = "chkFullRebuildAtSave";
        this.chkFullRebuildAtSave.Size = new System.Drawing.Size(707, 29);
        this.chkFullRebuildAtSave.TabIndex = 11;
        this.chkFullRebuildAtSave.Text = "Full CodeMAP rebuild when saving the document (not recommended)";
        this.chkFullRebuildAtSave.UseVisualStyleBackColor = true;
        // 
        // chkSingleClickNavigation
        // 
        this.chkSingleClickNavigation.AutoSize = true;
        this.chkSingleClickNavigation.Location = new System.Drawing.Point(9, 351);
        this.chkSingleClickNavigation.Margin = new System.Windows.Forms.Padding(5);
        this.chkSingleClickNavigation.Name = "chkSingleClickNavigation";
        this.chkSingleClickNavigation.Size = new System.Drawing.Size(258, 29);
        this.chkSingleClickNavigation.TabIndex = 9;
        this.chkSingleClickNavigation.Text = "Single click navigation";
        this.chkSingleClickNavigation.UseVisualStyleBackColor = true;
        // 
        // General
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkAutoHideShowOnlyOnLabelHover);
        this.Controls.Add(this.chkExpandMethodOnNavigate);
        this.Controls.Add(this.chkEnableForVB);
        this.Controls.Add(this.chkEnableForCS);
        this.Controls.Add(this.lblLang);
        this.Controls.Add(this.lblAutoHideShowOnlyOnLabelHover);
        this.Controls.Add(this.chkDoNotAutohide);
        this.Controls.Add(this.chkAutoHide);
        this.Controls.Add(this.cmbSide);
        this.Controls.Add(this.lblSide);
        this.Controls.Add(this.lblCheckThis);
        this.Controls.Add(this.chkStoreToProjectFolder);
        this.Controls.Add(this.chkFullRebuildAtSave);
        this.Controls.Add(this.chkSingleClickNavigation);
        this.Margin = new System.Windows.Forms.Padding(5);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "General";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OnPageLoad);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.CheckBox chkExpandMethodOnNavigate;
    private System.Windows.Forms.CheckBox chkEnableForVB;
    private System.Windows.Forms.CheckBox chkEnableForCS;
    private System.Windows.Forms.Label lblLang;
    private System.Windows.Forms.Label lblAutoHideShowOnlyOnLabelHover;
    private System.Windows.Forms.CheckBox chkAutoHideShowOnlyOnLabelHover;
    private System.Windows.Forms.CheckBox chkDoNotAutohide;
    private System.Windows.Forms.CheckBox chkAutoHide;
    private System.Windows.Forms.ComboBox cmbSide;
    private System.Windows.Forms.Label lblSide;
    private System.Windows.Forms.Label lblCheckThis;
    private System.Windows.Forms.CheckBox chkStoreToProjectFolder;
    private System.Windows.Forms.CheckBox chkFullRebuildAtSave;
    private System.Windows.Forms.CheckBox chkSingleClickNavigation;
}
