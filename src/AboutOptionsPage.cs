/*
 * Builds a fixed-size options page titled General with a version line and several rows of labels
 * and links that all start hidden: homepage, support mail and a rating page. On load, the version
 * text gets the file version of the first loaded assembly that the nested finder accepts. The two
 * link rows are then aligned with a DPI-derived offset. Each link click starts the shell's default
 * handler and ignores any failure.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal sealed partial class AboutOptionsPage : OptionsPageBase
{
	private IContainer components;

	private Label lblVersion;

	private LinkLabel lnkHomepage;

	private Label lblVisit;

	private Label lblRequest;

	private LinkLabel lnkSupport;

	private Label lblRating1;

	private LinkLabel lnkRating;

	private Label lblRating2;

	public AboutOptionsPage()
		: base("General")
	{
		InitializeComponent();
	}

	private void OnLoad(object sender, EventArgs e)
	{
		lblVersion.Text = "CodeSMART Core";
		// The predicate is built once from the singleton finder and kept in a static field, so
		// later loads reuse the same delegate. If no loaded assembly matches, the label keeps only
		// the fixed text.
		Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(AssemblyFinder.CachedPredicate ?? (AssemblyFinder.CachedPredicate = AssemblyFinder.Instance.IsProductAssembly));
		if (assembly != null)
		{
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
			lblVersion.Text += string.Format(" v{0}", versionInfo.FileVersion);
		}
		// The cast truncates the scale before the multiplication: a scale of 1 gives -3, a scale
		// of 2 gives -7, and 1.5 also gives -3.
		int num = (int)TextHelpers.GetDpiScale(this) * -4 + 1;
		AlignRow(num, lblVisit, lnkHomepage, lblRequest, lnkSupport, null);
		AlignRow(num, lblRating1, lnkRating, lblRating2, null, null);
	}

	private void OnHomepageClick(object sender, EventArgs e)
	{
		try
		{
			// Any failure to start the default handler is swallowed, so the click simply does
			// nothing.
			Process.Start("http://www.product-site.example");
		}
		catch
		{
		}
	}

	private void OnSupportClick(object sender, EventArgs e)
	{
		try
		{
			Process.Start("mailto:support@product-site.example");
		}
		catch
		{
		}
	}

	private void OnRatingClick(object sender, EventArgs e)
	{
		try
		{
			Process.Start("https://visualstudiogallery.msdn.microsoft.com/1c54d1bd-d898-4705-903f-fa4a319b50f2?SRC=Home");
		}
		catch
		{
		}
	}

    /// <summary>
    /// The flag is true only for explicit disposal, so the container is released then and not on a
    /// finalizer pass.
    /// </summary>
    protected override void Dispose(bool e)
    {
        if (e && components != null)
        {
            components.Dispose();
        }
        base.Dispose(e);
    }

    /// <summary>
    /// Every control except the version label starts hidden. Sizes are laid out for 192 DPI and
    /// rescaled by DPI at runtime. Equal minimum and maximum sizes fix the page at 1000 by 700.
    /// </summary>
    private void InitializeComponent()
    {
        lblVersion = new Label();
        lnkHomepage = new LinkLabel();
        lblVisit = new Label();
        lblRequest = new Label();
        lnkSupport = new LinkLabel();
        lblRating1 = new Label();
        lnkRating = new LinkLabel();
        lblRating2 = new Label();
        SuspendLayout();
        lblVersion.AutoSize = true;
        lblVersion.Location = new Point(5, 7);
        lblVersion.Margin = new Padding(5, 0, 5, 0);
        lblVersion.Name = "lblVersion";
        lblVersion.Size = new Size(82, 25);
        lblVersion.TabIndex = 0;
        lblVersion.Text = "version";
        lnkHomepage.AutoSize = true;
        lnkHomepage.Location = new Point(373, 71);
        lnkHomepage.Name = "lnkHomepage";
        lnkHomepage.Size = new Size(113, 25);
        lnkHomepage.TabIndex = 1;
        lnkHomepage.TabStop = true;
        lnkHomepage.Text = "homepage";
        lnkHomepage.Visible = false;
        lnkHomepage.Click += OnHomepageClick;
        lblVisit.AutoSize = true;
        lblVisit.Location = new Point(5, 71);
        lblVisit.Margin = new Padding(5, 0, 5, 0);
        lblVisit.Name = "lblVisit";
        lblVisit.Size = new Size(360, 25);
        lblVisit.TabIndex = 2;
        lblVisit.Text = "You are welcome to visit the product";
        lblVisit.Visible = false;
        lblRequest.AutoSize = true;
        lblRequest.Location = new Point(494, 71);
        lblRequest.Margin = new Padding(5, 0, 5, 0);
        lblRequest.Name = "lblRequest";
        lblRequest.Size = new Size(109, 25);
        lblRequest.TabIndex = 4;
        lblRequest.Text = "or request";
        lblRequest.Visible = false;
        lnkSupport.AutoSize = true;
        lnkSupport.Location = new Point(611, 71);
        lnkSupport.Name = "lnkSupport";
        lnkSupport.Size = new Size(84, 25);
        lnkSupport.TabIndex = 3;
        lnkSupport.TabStop = true;
        lnkSupport.Text = "support";
        lnkSupport.Visible = false;
        lnkSupport.Click += OnSupportClick;
        lblRating1.AutoSize = true;
        lblRating1.Location = new Point(5, 119);
        lblRating1.Margin = new Padding(5, 0, 5, 0);
        lblRating1.Name = "lblRating1";
        lblRating1.Size = new Size(266, 25);
        lblRating1.TabIndex = 6;
        lblRating1.Text = "Have a minute to spare? A";
        lblRating1.Visible = false;
        lnkRating.AutoSize = true;
        lnkRating.Location = new Point(279, 119);
        lnkRating.Name = "lnkRating";
        lnkRating.Size = new Size(213, 25);
        lnkRating.TabIndex = 5;
        lnkRating.TabStop = true;
        lnkRating.Text = "rating or short review";
        lnkRating.Visible = false;
        lnkRating.Click += OnRatingClick;
        lblRating2.AutoSize = true;
        lblRating2.Location = new Point(494, 119);
        lblRating2.Margin = new Padding(5, 0, 5, 0);
        lblRating2.Name = "lblRating2";
        lblRating2.Size = new Size(414, 25);
        lblRating2.TabIndex = 7;
        lblRating2.Text = "will get you early access to more features.";
        lblRating2.Visible = false;
        AutoScaleDimensions = new SizeF(192f, 192f);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(lblRating2);
        Controls.Add(lblRating1);
        Controls.Add(lnkRating);
        Controls.Add(lblRequest);
        Controls.Add(lnkSupport);
        Controls.Add(lblVisit);
        Controls.Add(lnkHomepage);
        Controls.Add(lblVersion);
        Margin = new Padding(5);
        MaximumSize = new Size(1000, 700);
        MinimumSize = new Size(1000, 700);
        Name = "General";
        Size = new Size(1000, 700);
        Load += OnLoad;
        ResumeLayout(false);
        PerformLayout();
    }

    [Serializable]
    private sealed partial class AssemblyFinder
    {
        public static Func<Assembly, bool> CachedPredicate;

        public static readonly AssemblyFinder Instance = new AssemblyFinder();

        /// <summary>
        /// The product's core assembly, the one the trial check reads; its file version is the
        /// version the page shows.
        /// </summary>
        public bool IsProductAssembly(Assembly assembly)
        {
            return TrialPeriodCheck.IsCoreAssembly(assembly);
        }
    }
}
