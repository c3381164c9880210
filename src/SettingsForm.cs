/*
 * Builds the options dialog in one of two modes. One mode shows selected pages of a single host
 * with search hidden; the other shows a tree of every host's groups and pages beside a sorted,
 * four-column list of their settings. Both modes clear and rebuild each host's groups first, so
 * every opening gets new page instances. The private constructor runs the designer setup and
 * computes where pages go, and the public constructors fill the tree between SuspendLayout and
 * ResumeLayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CS = SyvoRix.CodeSMART.Features.CodeHighlighting;

internal sealed partial class SettingsForm : System.Windows.Forms.Form
{
	private UserControl pagePanel;
	private string initialFeature;
	private string initialCategory;
	private string initialPage;
	private Point pageLocation;
	private OptionsPageBase selectedPage;
	private ToolMenuHost toolHost;

	private readonly System.Collections.Generic.List<ListViewItem> settingItems;

	private ControlLabelSpec labelSpec;

	private System.Windows.Threading.DispatcherTimer searchTimer;

	private System.Windows.Forms.TreeNode pendingNode;

	private System.Windows.Threading.DispatcherTimer selectionTimer;

	private System.Windows.Forms.Control pendingControl;

	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// The regular application form Cancel button.
	/// </summary>
	private System.Windows.Forms.Button cancelButton;

	private System.Windows.Forms.Button applyButton;

	private ExplorerThemeTreeView pageTree;
	private System.Windows.Forms.ListView settingsList;
	private System.Windows.Forms.TextBox searchTextBox;
	private System.Windows.Forms.Label searchLabel;
	private System.Windows.Forms.Label descriptionLabel;
	private ScreenshotView screenshotView;

	private SettingsForm()
	{
		InitializeComponent();

		try {
			settingItems = new List<ListViewItem>();
			// Places pages to the right of the tree, with a gap equal to the tree's left offset: a
			// tree at X 8 with width 200 puts pages at X 216, at the tree's top.
			pageLocation = new Point(pageTree.Location.X * 2 + pageTree.Size.Width, pageTree.Location.Y);
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	public SettingsForm(ToolMenuHost host, System.String groupName, System.String pageName) : this()
	{
		toolHost = host;
		// The groups are built anew (with new pages) each time the dialog opens.
		host.GetGroups().Clear();
		host.BuildFeatureGroups();

		// With no groups, the form keeps only its designer contents and its original title.
		if (host.GetGroups().Count == 0) {
			return;
		}

		SuspendLayout();

		Text = Text + System.String.Format(" - {0}", host.GetName());

		foreach (FeatureGroup group in host.GetGroups()) {
			// Every page named pageName in the matching group gets a tree node; if several match,
			// selectedPage and labelSpec end up holding the last one.
			if (group.GetName().Equals(groupName)) {
				foreach (OptionsPageBase page in group.Pages()) {
					if (page.Name.Equals(pageName)) {
						selectedPage = page;

						AddPageNode(page, pageTree.Nodes.Add(page.GetTitle()));
						page.Visible = true;

						labelSpec = new ControlLabelSpec(selectedPage, groupName, pageName);
					}
				}
			}
		}

		//Subpage context
		searchLabel.Visible = false;
		searchTextBox.Visible = false;

		ResumeLayout(false);
	}

	public SettingsForm(System.String feature, System.String category, System.String page) : this()
	{
		try {
			initialFeature = feature;
			initialCategory = category;
			initialPage = page;

			foreach (ToolMenuHost inner in PackageServices.GetPackage().GetHosts()) {
				// The groups are built anew (with new pages) each time the dialog opens.
				inner.GetGroups().Clear();
				inner.BuildFeatureGroups();
			}

			SuspendLayout();

			this.settingsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					new ColumnHeader(),
																					new ColumnHeader(),
																					new ColumnHeader(),
																					new ColumnHeader() });

			this.settingsList.Columns[0].Text = "Setting Name";
			this.settingsList.Columns[0].Width = 500;

			this.settingsList.Columns[1].Text = "Subsystem";
			this.settingsList.Columns[1].Width = 300;

			this.settingsList.Columns[2].Text = "Category";
			this.settingsList.Columns[2].Width = 300;

			this.settingsList.Columns[3].Text = "Pane";
			this.settingsList.Columns[3].Width = 300;

			// These proportional widths replace the fixed ones above and add up to 97 percent: on
			// a 1000-pixel list they give 510, 180, 140 and 140, leaving 30 pixels unassigned.
			settingsList.Columns[0].Width = (int)(settingsList.Width * 0.51);
			settingsList.Columns[1].Width = (int)(settingsList.Width * 0.18);
			settingsList.Columns[2].Width = (int)(settingsList.Width * 0.14);
			settingsList.Columns[3].Width = (int)(settingsList.Width * 0.14);

			Action<ToolMenuHost, FeatureGroup, OptionsPageBase> addPageSettings = AddPageSettings;

			foreach (ToolMenuHost inner in PackageServices.GetPackage().GetHosts()) {
				// Hosts without groups get no tree node.
				if (inner.GetGroups().Count > 0) {
					var treeNode = pageTree.Nodes.Add(inner.GetName());
					treeNode.NodeFont = new Font(Font, FontStyle.Bold);

					// A host whose only group shares its name lists its pages directly under the
					// host node; otherwise each group gets a node in between.
					if (inner.GetGroups().Count == 1 && inner.GetGroups()[0].GetName() == inner.GetName()) {
						var context1 = inner.GetGroups()[0];

						foreach (OptionsPageBase pageFrom in context1.Pages()) {
							AddPageNode(pageFrom, treeNode.Nodes.Add(pageFrom.GetTitle()));
							addPageSettings(inner, context1, pageFrom);
						}
					}
					else {
						foreach (FeatureGroup item in inner.GetGroups()) {
							var treeNode2 = treeNode.Nodes.Add(item.GetName());

							foreach (OptionsPageBase pageFrom1 in item.Pages()) {
								AddPageNode(pageFrom1, treeNode2.Nodes.Add(pageFrom1.GetTitle()));
								addPageSettings(inner, item, pageFrom1);
							}

							// A group node's Tag holds its first page, while host nodes are tagged
							// with the screenshot view.
							treeNode2.Tag = item.Pages()[0];
						}
					}

					treeNode.Tag = screenshotView;
				}
			}

			// Sorting runs once, after every page has added its settings and before the list is
			// filled.
			settingItems.Sort(new ListViewItemComparer());

			UpdateSettingsList();
			ResumeLayout(false);
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	protected override void Dispose (bool disposing)
	{
		// components is released only on an explicit dispose, not from a finalizer.
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
