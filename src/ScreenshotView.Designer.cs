partial class ScreenshotView
{
    private System.ComponentModel.IContainer components = null;

    internal System.Windows.Forms.PictureBox ScreenshotBox;

    private void InitializeComponent()
    {
        this.ScreenshotBox = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.ScreenshotBox)).BeginInit();
        this.SuspendLayout();
        // 
        // ScreenshotBox
        // 
        this.ScreenshotBox.BackColor = System.Drawing.SystemColors.ButtonFace;
        this.ScreenshotBox.BackgroundImage = ((System.Drawing.Image)(LocalizedStrings.CodeSmartPreviewImage()));
        this.ScreenshotBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this.ScreenshotBox.Location = new System.Drawing.Point(11, 11);
        this.ScreenshotBox.Name = "pictureBox1";
        this.ScreenshotBox.Size = new System.Drawing.Size(980, 680);
        this.ScreenshotBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        this.ScreenshotBox.TabIndex = 0;
        this.ScreenshotBox.TabStop = false;
        // 
        // ScreenshotView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.ScreenshotBox);
        this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "Screenshot";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.Screenshot_Load);
        ((System.ComponentModel.ISupportInitialize)(this.ScreenshotBox)).EndInit();
        this.ResumeLayout(false);
    }
}
