using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LastShown = SyvoRix.CodeSMART.Controller.Settings;

/// <summary>
/// The rest of SettingsForm: its controls, the page tree and the settings search.
/// </summary>
internal sealed partial class SettingsForm
{
	/// <summary>
	/// Typing pauses this long before the settings list is filtered again.
	/// </summary>
	private static readonly TimeSpan SearchDelay = TimeSpan.FromMilliseconds(300);

	/// <summary>
	/// A picked setting's page is shown after this delay, once the list has finished its click.
	/// </summary>
	private static readonly TimeSpan SelectionDelay = TimeSpan.FromMilliseconds(100);

	private System.Windows.Forms.Button okButton;

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.pageTree = new ExplorerThemeTreeView();
		this.settingsList = new System.Windows.Forms.ListView();
		this.searchTextBox = new System.Windows.Forms.TextBox();
		this.searchLabel = new System.Windows.Forms.Label();
		this.descriptionLabel = new System.Windows.Forms.Label();
		this.screenshotView = new ScreenshotView();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.applyButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		//
		// searchLabel
		//
		this.searchLabel.AutoSize = true;
		this.searchLabel.Location = new System.Drawing.Point(24, 22);
		this.searchLabel.Name = "searchLabel";
		this.searchLabel.Size = new System.Drawing.Size(80, 25);
		this.searchLabel.TabIndex = 0;
		this.searchLabel.Text = "Search:";
		//
		// searchTextBox
		//
		this.searchTextBox.Location = new System.Drawing.Point(112, 18);
		this.searchTextBox.Name = "searchTextBox";
		this.searchTextBox.Size = new System.Drawing.Size(312, 31);
		this.searchTextBox.TabIndex = 1;
		this.searchTextBox.TextChanged += new System.EventHandler(this.OnSearchTextChanged);
		//
		// pageTree
		//
		this.pageTree.HideSelection = false;
		this.pageTree.Location = new System.Drawing.Point(24, 64);
		this.pageTree.Name = "pageTree";
		this.pageTree.PathSeparator = " / ";
		this.pageTree.Size = new System.Drawing.Size(400, 700);
		this.pageTree.TabIndex = 2;
		this.pageTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnPageTreeAfterSelect);
		//
		// descriptionLabel
		//
		this.descriptionLabel.AutoEllipsis = true;
		this.descriptionLabel.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
		this.descriptionLabel.Location = new System.Drawing.Point(448, 22);
		this.descriptionLabel.Name = "descriptionLabel";
		this.descriptionLabel.Size = new System.Drawing.Size(1000, 30);
		this.descriptionLabel.TabIndex = 3;
		//
		// settingsList
		//
		this.settingsList.FullRowSelect = true;
		this.settingsList.HideSelection = false;
		this.settingsList.Location = new System.Drawing.Point(448, 64);
		this.settingsList.MultiSelect = false;
		this.settingsList.Name = "settingsList";
		this.settingsList.ShowItemToolTips = true;
		this.settingsList.Size = new System.Drawing.Size(1000, 700);
		this.settingsList.TabIndex = 4;
		this.settingsList.UseCompatibleStateImageBehavior = false;
		this.settingsList.View = System.Windows.Forms.View.Details;
		this.settingsList.Visible = false;
		this.settingsList.ItemActivate += new System.EventHandler(this.OnSettingActivated);
		//
		// screenshotView
		//
		this.screenshotView.Location = new System.Drawing.Point(448, 64);
		this.screenshotView.Name = "screenshotView";
		this.screenshotView.TabIndex = 5;
		this.screenshotView.Visible = false;
		//
		// okButton
		//
		this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.okButton.Location = new System.Drawing.Point(1048, 784);
		this.okButton.Name = "okButton";
		this.okButton.Size = new System.Drawing.Size(120, 44);
		this.okButton.TabIndex = 6;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.OnOkClick);
		//
		// cancelButton
		//
		this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(1188, 784);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(120, 44);
		this.cancelButton.TabIndex = 7;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = true;
		//
		// applyButton
		//
		this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.applyButton.Location = new System.Drawing.Point(1328, 784);
		this.applyButton.Name = "applyButton";
		this.applyButton.Size = new System.Drawing.Size(120, 44);
		this.applyButton.TabIndex = 8;
		this.applyButton.Text = "Apply";
		this.applyButton.UseVisualStyleBackColor = true;
		this.applyButton.Click += new System.EventHandler(this.OnApplyClick);
		//
		// SettingsForm
		//
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(1472, 848);
		this.Controls.Add(this.searchLabel);
		this.Controls.Add(this.searchTextBox);
		this.Controls.Add(this.pageTree);
		this.Controls.Add(this.descriptionLabel);
		this.Controls.Add(this.settingsList);
		this.Controls.Add(this.screenshotView);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.applyButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "SettingsForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Options";
		this.Load += new System.EventHandler(this.OnFormLoad);
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
		this.ResumeLayout(false);
		this.PerformLayout();

		this.searchTimer = new System.Windows.Threading.DispatcherTimer();
		this.searchTimer.Interval = SearchDelay;
		this.searchTimer.Tick += new System.EventHandler(this.OnSearchTimerTick);
		this.selectionTimer = new System.Windows.Threading.DispatcherTimer();
		this.selectionTimer.Interval = SelectionDelay;
		this.selectionTimer.Tick += new System.EventHandler(this.OnSelectionTimerTick);
	}

	/// <summary>
	/// Puts a page under its tree node: the node holds the page, the page sits hidden in the page
	/// area of the form and is filled from its settings.
	/// </summary>
	private void AddPageNode(OptionsPageBase page, TreeNode node)
	{
		node.Tag = page;
		page.Location = pageLocation;
		page.Visible = false;
		Controls.Add(page);
		page.LoadSettings();
	}

	/// <summary>
	/// Adds one row to the settings list for each searchable control of the page: the setting's
	/// text, then the host, group and page it is found on.
	/// </summary>
	private void AddPageSettings(ToolMenuHost host, FeatureGroup group, OptionsPageBase page)
	{
		foreach (Control control in page.GetSearchableControls()) {
			string name = ControlLabelSpec.GetSettingName(control);
			if (name.Length == 0) {
				continue;
			}

			var item = new ListViewItem(new string[] { name, host.GetName(), group.GetName(), page.GetTitle() });
			var spec = new ControlLabelSpec(control, page.Name, name,
				System.String.Format("{0} / {1} / {2}", host.GetName(), group.GetName(), page.GetTitle()));
			item.Tag = spec;
			item.ToolTipText = spec.GetToolTip();
			settingItems.Add(item);
		}
	}

	/// <summary>
	/// Lists the settings whose names match the search text, in their sorted order. The list
	/// covers the page area while there is search text and is hidden otherwise.
	/// </summary>
	private void UpdateSettingsList()
	{
		string searchText = searchTextBox.Text.Trim();

		settingsList.BeginUpdate();
		try {
			settingsList.Items.Clear();
			if (searchText.Length > 0) {
				foreach (ListViewItem item in settingItems) {
					if (((ControlLabelSpec)item.Tag).MatchesSearch(searchText)) {
						settingsList.Items.Add(item);
					}
				}
			}
		}
		finally {
			settingsList.EndUpdate();
		}

		settingsList.Visible = searchText.Length > 0;
		if (settingsList.Visible) {
			settingsList.BringToFront();
		}
	}

	private void OnSearchTextChanged(object sender, EventArgs e)
	{
		try {
			searchTimer.Stop();
			searchTimer.Start();
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	private void OnSearchTimerTick(object sender, EventArgs e)
	{
		try {
			searchTimer.Stop();
			UpdateSettingsList();
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// A picked setting shows its page and focuses its control, after the list's own click.
	/// </summary>
	private void OnSettingActivated(object sender, EventArgs e)
	{
		try {
			if (settingsList.SelectedItems.Count == 0) {
				return;
			}

			var spec = settingsList.SelectedItems[0].Tag as ControlLabelSpec;
			if (spec == null) {
				return;
			}

			pendingControl = spec.GetControl();
			pendingNode = FindPageNode(pageTree.Nodes, GetOwnerPage(pendingControl));
			selectionTimer.Start();
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	private void OnSelectionTimerTick(object sender, EventArgs e)
	{
		try {
			selectionTimer.Stop();

			if (pendingNode != null) {
				searchTextBox.Text = string.Empty;
				UpdateSettingsList();
				pageTree.SelectedNode = pendingNode;
			}
			if (pendingControl != null && pendingControl.CanFocus) {
				pendingControl.Focus();
			}

			pendingNode = null;
			pendingControl = null;
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// The page a control is placed on.
	/// </summary>
	private static OptionsPageBase GetOwnerPage(Control control)
	{
		while (control != null && !(control is OptionsPageBase)) {
			control = control.Parent;
		}
		return control as OptionsPageBase;
	}

	/// <summary>
	/// The leaf node (depth first) that holds the page; several pages share a control name.
	/// </summary>
	private static TreeNode FindPageNode(TreeNodeCollection nodes, OptionsPageBase page)
	{
		if (page == null) {
			return null;
		}

		foreach (TreeNode node in nodes) {
			if (node.Tag == page && node.Nodes.Count == 0) {
				return node;
			}

			TreeNode found = FindPageNode(node.Nodes, page);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows the page of the selected node in place of the one shown before. A host node shows the
	/// product screenshot and a group node its first page.
	/// </summary>
	private void OnPageTreeAfterSelect(object sender, TreeViewEventArgs e)
	{
		try {
			var page = e.Node.Tag as OptionsPageBase;
			if (page == null) {
				return;
			}

			if (pagePanel != null && pagePanel != page) {
				pagePanel.Visible = false;
			}

			page.Location = pageLocation;
			page.Visible = true;
			page.BringToFront();
			pagePanel = page;

			descriptionLabel.Text = labelSpec != null
				? System.String.Format("{0} / {1}", labelSpec.GetText(), page.GetTitle())
				: e.Node.FullPath;
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Selects the page the dialog was opened on: in the single-page view its only node, else the
	/// node named by the initial feature, category and page (as far as they are given), or, when
	/// none is given, the page last shown.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		try {
			if (pageTree.Nodes.Count == 0) {
				return;
			}

			TreeNode node = pageTree.Nodes[0];
			if (labelSpec == null) {
				if (string.IsNullOrEmpty(initialFeature)) {
					initialFeature = LastShown.Default.CTLR_LastSubsystemName;
					initialCategory = LastShown.Default.CTLR_LastGroupName;
					initialPage = LastShown.Default.CTLR_LastPaneName;
				}
				node = FindNode(pageTree.Nodes, initialFeature) ?? node;
				node = FindNode(node.Nodes, initialCategory) ?? node;
				node = FindNode(node.Nodes, initialPage) ?? node;
			}

			pageTree.SelectedNode = node;
			node.EnsureVisible();
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// A search or selection still pending when the dialog closes is dropped; the full dialog
	/// remembers the page it showed (host, group when the host has several, page).
	/// </summary>
	private void OnFormClosed(object sender, FormClosedEventArgs e)
	{
		searchTimer.Stop();
		selectionTimer.Stop();
		try {
			if (labelSpec == null && pageTree.SelectedNode != null) {
				string[] path = pageTree.SelectedNode.FullPath.Split(new[] { pageTree.PathSeparator }, StringSplitOptions.None);
				LastShown.Default.CTLR_LastSubsystemName = path[0];
				LastShown.Default.CTLR_LastGroupName = path.Length > 2 ? path[1] : string.Empty;
				LastShown.Default.CTLR_LastPaneName = path[path.Length - 1];
				LastShown.Default.Save();
			}
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	private static TreeNode FindNode(TreeNodeCollection nodes, string text)
	{
		if (string.IsNullOrEmpty(text)) {
			return null;
		}

		foreach (TreeNode node in nodes) {
			var page = node.Tag as OptionsPageBase;
			if (node.Text == text || (page != null && node.Nodes.Count == 0 && page.Name == text)) {
				return node;
			}
		}
		return null;
	}

	private void OnOkClick(object sender, EventArgs e)
	{
		SaveAllPages();
		DialogResult = DialogResult.OK;
		Close();
	}

	private void OnApplyClick(object sender, EventArgs e)
	{
		SaveAllPages();
	}

	/// <summary>
	/// Saves every page of the dialog. When a page stored a change that open views only take up
	/// when they reload, the package tells them to reload once all pages are saved.
	/// </summary>
	private void SaveAllPages()
	{
		bool reload = false;
		try {
			foreach (OptionsPageBase page in GetPages(pageTree.Nodes)) {
				page.SaveSettings();
				if (page.GetSettingsChanged()) {
					page.SetSettingsChanged(false);
					reload = true;
				}
			}
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}

		if (reload) {
			try {
				PackageServices.GetPackage().OnVsOptionsChanged();
			}
			catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}
	}

	/// <summary>
	/// The pages of the leaf nodes; group and host nodes only point at pages held by a leaf or at
	/// the screenshot.
	/// </summary>
	private static List<OptionsPageBase> GetPages(TreeNodeCollection nodes)
	{
		var pages = new List<OptionsPageBase>();
		foreach (TreeNode node in nodes) {
			var page = node.Tag as OptionsPageBase;
			if (node.Nodes.Count == 0) {
				if (page != null) {
					pages.Add(page);
				}
			}
			else {
				pages.AddRange(GetPages(node.Nodes));
			}
		}
		return pages;
	}
}
