sealed partial class ScreenshotView : OptionsPageBase
{
    /// <summary>
    /// Passes an empty string to the options page base, where the General page passes its name.
    /// </summary>
    public ScreenshotView()
        : base(string.Empty)
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The designer wires this Load handler, but it does nothing.
    /// </summary>
    private void Screenshot_Load(object sender, System.EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
}
