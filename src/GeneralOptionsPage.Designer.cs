partial class GeneralOptionsPage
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
        this.chkEnableSCP = new System.Windows.Forms.CheckBox();
        this.lblOpacityValue = new System.Windows.Forms.Label();
        this.trkOpacity = new System.Windows.Forms.TrackBar();
        this.lblOpacity = new System.Windows.Forms.Label();
        this.lblScaleDownToValue = new System.Windows.Forms.Label();
        this.trkScaleDownTo = new System.Windows.Forms.TrackBar();
        this.lblScaleDownTo = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.trkOpacity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.trkScaleDownTo)).BeginInit();
        this.SuspendLayout();
        // 
        // chkEnableSCP
        // 
        this.chkEnableSCP.AutoSize = true;
        this.chkEnableSCP.Location = new System.Drawing.Point(9, 7);
        this.chkEnableSCP.Margin = new System.Windows.Forms.Padding(5);
        this.chkEnableSCP.Name = "chkEnableSCP";
        this.chkEnableSCP.Size = new System.Drawing.Size(421, 29);
        this.chkEnableSCP.TabIndex = 0;
        this.chkEnableSCP.Text = "Enable Super Copy-Paste history panel";
        this.chkEnableSCP.UseVisualStyleBackColor = true;
        this.chkEnableSCP.CheckedChanged += new System.EventHandler(this.ChkEnableSCP_CheckedChanged);
        // 
        // lblOpacityValue
        // 
        this.lblOpacityValue.AutoSize = true;
        this.lblOpacityValue.Location = new System.Drawing.Point(565, 54);
        this.lblOpacityValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblOpacityValue.Name = "lblOpacityValue";
        this.lblOpacityValue.Size = new System.Drawing.Size(24, 25);
        this.lblOpacityValue.TabIndex = 3;
        this.lblOpacityValue.Text = "?";
        // 
        // trkOpacity
        // 
        this.trkOpacity.BackColor = System.Drawing.SystemColors.Control;
        this.trkOpacity.Location = new System.Drawing.Point(124, 50);
        this.trkOpacity.Margin = new System.Windows.Forms.Padding(2);
        this.trkOpacity.Maximum = 100;
        this.trkOpacity.Minimum = 50;
        this.trkOpacity.Name = "trkOpacity";
        this.trkOpacity.Size = new System.Drawing.Size(420, 90);
        this.trkOpacity.SmallChange = 5;
        this.trkOpacity.TabIndex = 2;
        this.trkOpacity.TickFrequency = 10;
        this.trkOpacity.TickStyle = System.Windows.Forms.TickStyle.None;
        this.trkOpacity.Value = 50;
        this.trkOpacity.ValueChanged += new System.EventHandler(this.Opacity_ValueChanged);
        // 
        // lblOpacity
        // 
        this.lblOpacity.AutoSize = true;
        this.lblOpacity.Location = new System.Drawing.Point(39, 54);
        this.lblOpacity.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblOpacity.Name = "lblOpacity";
        this.lblOpacity.Size = new System.Drawing.Size(91, 25);
        this.lblOpacity.TabIndex = 1;
        this.lblOpacity.Text = "Opacity:";
        // 
        // lblScaleDownToValue
        // 
        this.lblScaleDownToValue.AutoSize = true;
        this.lblScaleDownToValue.Location = new System.Drawing.Point(565, 105);
        this.lblScaleDownToValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblScaleDownToValue.Name = "lblScaleDownToValue";
        this.lblScaleDownToValue.Size = new System.Drawing.Size(24, 25);
        this.lblScaleDownToValue.TabIndex = 6;
        this.lblScaleDownToValue.Text = "?";
        // 
        // trkScaleDownTo
        // 
        this.trkScaleDownTo.BackColor = System.Drawing.SystemColors.Control;
        this.trkScaleDownTo.Location = new System.Drawing.Point(193, 101);
        this.trkScaleDownTo.Margin = new System.Windows.Forms.Padding(2);
        this.trkScaleDownTo.Maximum = 100;
        this.trkScaleDownTo.Minimum = 50;
        this.trkScaleDownTo.Name = "trkScaleDownTo";
        this.trkScaleDownTo.Size = new System.Drawing.Size(351, 90);
        this.trkScaleDownTo.SmallChange = 5;
        this.trkScaleDownTo.TabIndex = 5;
        this.trkScaleDownTo.TickFrequency = 10;
        this.trkScaleDownTo.TickStyle = System.Windows.Forms.TickStyle.None;
        this.trkScaleDownTo.Value = 50;
        this.trkScaleDownTo.ValueChanged += new System.EventHandler(this.ScaleDownto_ValueChanged);
        // 
        // lblScaleDownTo
        // 
        this.lblScaleDownTo.AutoSize = true;
        this.lblScaleDownTo.Location = new System.Drawing.Point(39, 105);
        this.lblScaleDownTo.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblScaleDownTo.Name = "lblScaleDownTo";
        this.lblScaleDownTo.Size = new System.Drawing.Size(153, 25);
        this.lblScaleDownTo.TabIndex = 4;
        this.lblScaleDownTo.Text = "Scale down to:";
        // 
        // General
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.lblScaleDownToValue);
        this.Controls.Add(this.trkScaleDownTo);
        this.Controls.Add(this.lblScaleDownTo);
        this.Controls.Add(this.lblOpacityValue);
        this.Controls.Add(this.trkOpacity);
        this.Controls.Add(this.lblOpacity);
        this.Controls.Add(this.chkEnableSCP);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "General";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.General_Load);
        ((System.ComponentModel.ISupportInitialize)(this.trkOpacity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.trkScaleDownTo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.CheckBox chkEnableSCP;
    private System.Windows.Forms.Label lblOpacityValue;
    private System.Windows.Forms.TrackBar trkOpacity;
    private System.Windows.Forms.Label lblOpacity;
    private System.Windows.Forms.Label lblScaleDownToValue;
    private System.Windows.Forms.TrackBar trkScaleDownTo;
    private System.Windows.Forms.Label lblScaleDownTo;
}
