partial class GeneralOptionsPanel
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label1;

    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(3, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(49, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "TESSST";
        // 
        // GeneralOptionsPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.label1);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MaximumSize = new System.Drawing.Size(500, 350);
        this.MinimumSize = new System.Drawing.Size(500, 350);
        this.Name = "General";
        this.Size = new System.Drawing.Size(500, 350);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
