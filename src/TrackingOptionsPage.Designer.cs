partial class TrackingOptionsPage
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>  
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackingOptionsPage));
        this.chkBreadcrumbHighlighting = new System.Windows.Forms.CheckBox();
        this.lblTrackEditorViewport = new System.Windows.Forms.Label();
        this.chkTrackEditorViewport = new System.Windows.Forms.CheckBox();
        this.udInactiveClassOpacity = new System.Windows.Forms.NumericUpDown();
        this.lblInactiveClassOpacity = new System.Windows.Forms.Label();
        this.chkScrollToSelected = new System.Windows.Forms.CheckBox();
        this.label2 = new System.Windows.Forms.Label();
        this.chkTrackActiveItem = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.udInactiveClassOpacity)).BeginInit();
        this.SuspendLayout();
        // 
        // chkBreadcrumbHighlighting
        // 
        this.chkBreadcrumbHighlighting.AutoSize = true;
        this.chkBreadcrumbHighlighting.Location = new System.Drawing.Point(9, 436);
        this.chkBreadcrumbHighlighting.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkBreadcrumbHighlighting.Name = "chkBreadcrumbHighlighting";
        this.chkBreadcrumbHighlighting.Size = new System.Drawing.Size(511, 29);
        this.chkBreadcrumbHighlighting.TabIndex = 7;
        this.chkBreadcrumbHighlighting.Text = "Display breadcrumb highlighting on mouse hover";
        this.chkBreadcrumbHighlighting.UseVisualStyleBackColor = true;
        // 
        // lblTrackEditorViewport
        // 
        this.lblTrackEditorViewport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lblTrackEditorViewport.Location = new System.Drawing.Point(40, 329);
        this.lblTrackEditorViewport.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblTrackEditorViewport.Name = "lblTrackEditorViewport";
        this.lblTrackEditorViewport.Size = new System.Drawing.Size(956, 119);
        this.lblTrackEditorViewport.TabIndex = 6;
        this.lblTrackEditorViewport.Text = "If you check this, a distinctive narrow bar will be placed to the far right of al" +
            "l items that are currently visible in the code editor viewport.";
        // 
        // chkTrackEditorViewport
        // 
        this.chkTrackEditorViewport.AutoSize = true;
        this.chkTrackEditorViewport.Location = new System.Drawing.Point(9, 296);
        this.chkTrackEditorViewport.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkTrackEditorViewport.Name = "chkTrackEditorViewport";
        this.chkTrackEditorViewport.Size = new System.Drawing.Size(750, 29);
        this.chkTrackEditorViewport.TabIndex = 5;
        this.chkTrackEditorViewport.Text = "CodeMAP should track which items are in the current code editor viewport";
        this.chkTrackEditorViewport.UseVisualStyleBackColor = true;
        this.chkTrackEditorViewport.CheckedChanged += new System.EventHandler(this.ChkTrackEditorViewport_CheckedChanged);
        // 
        // udInactiveClassOpacity
        // 
        this.udInactiveClassOpacity.Enabled = false;
        this.udInactiveClassOpacity.Location = new System.Drawing.Point(532, 152);
        this.udInactiveClassOpacity.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.udInactiveClassOpacity.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
        this.udInactiveClassOpacity.Name = "udInactiveClassOpacity";
        this.udInactiveClassOpacity.Size = new System.Drawing.Size(72, 31);
        this.udInactiveClassOpacity.TabIndex = 3;
        this.udInactiveClassOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.udInactiveClassOpacity.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
        // 
        // lblInactiveClassOpacity
        // 
        this.lblInactiveClassOpacity.AutoSize = true;
        this.lblInactiveClassOpacity.Enabled = false;
        this.lblInactiveClassOpacity.Location = new System.Drawing.Point(41, 156);
        this.lblInactiveClassOpacity.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblInactiveClassOpacity.Name = "lblInactiveClassOpacity";
        this.lblInactiveClassOpacity.Size = new System.Drawing.Size(435, 25);
        this.lblInactiveClassOpacity.TabIndex = 2;
        this.lblInactiveClassOpacity.Text = "De-emphasized type containers opacity (%):";
        // 
        // chkScrollToSelected
        // 
        this.chkScrollToSelected.AutoSize = true;
        this.chkScrollToSelected.Location = new System.Drawing.Point(47, 212);
        this.chkScrollToSelected.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkScrollToSelected.Name = "chkScrollToSelected";
        this.chkScrollToSelected.Size = new System.Drawing.Size(639, 29);
        this.chkScrollToSelected.TabIndex = 4;
        this.chkScrollToSelected.Text = "Scroll the CodeMAP in order to bring the current item into view";
        this.chkScrollToSelected.UseVisualStyleBackColor = true;
        // 
        // label2
        // 
        this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.label2.Location = new System.Drawing.Point(39, 40);
        this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(956, 119);
        this.label2.TabIndex = 1;
        this.label2.Text = resources.GetString("label2.Text");
        // 
        // chkTrackActiveItem
        // 
        this.chkTrackActiveItem.AutoSize = true;
        this.chkTrackActiveItem.Location = new System.Drawing.Point(9, 7);
        this.chkTrackActiveItem.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkTrackActiveItem.Name = "chkTrackActiveItem";
        this.chkTrackActiveItem.Size = new System.Drawing.Size(636, 29);
        this.chkTrackActiveItem.TabIndex = 0;
        this.chkTrackActiveItem.Text = "CodeMAP should track the code element that has editor focus";
        this.chkTrackActiveItem.UseVisualStyleBackColor = true;
        this.chkTrackActiveItem.CheckedChanged += new System.EventHandler(this.ChkTrackActiveItem_CheckedChanged);
        // 
        // Tracking
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkBreadcrumbHighlighting);
        this.Controls.Add(this.lblTrackEditorViewport);
        this.Controls.Add(this.chkTrackEditorViewport);
        this.Controls.Add(this.udInactiveClassOpacity);
        this.Controls.Add(this.lblInactiveClassOpacity);
        this.Controls.Add(this.chkScrollToSelected);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.chkTrackActiveItem);
        this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "Tracking";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.Tracking_Load);
        ((System.ComponentModel.ISupportInitialize)(this.udInactiveClassOpacity)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.CheckBox chkBreadcrumbHighlighting;
    private System.Windows.Forms.Label lblTrackEditorViewport;
    private System.Windows.Forms.CheckBox chkTrackEditorViewport;
    private System.Windows.Forms.NumericUpDown udInactiveClassOpacity;
    private System.Windows.Forms.Label lblInactiveClassOpacity;
    private System.Windows.Forms.CheckBox chkScrollToSelected;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox chkTrackActiveItem;
}
