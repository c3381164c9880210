/*
 * Options page that chooses which popup menu items are visible. LoadSettings fills a checkbox list
 * with one entry per menu item, each tagged with its PopupItem value as an int. It then checks
 * every entry whose flag is not set in the stored hidden-items mask. SaveSettings reads that mask
 * again, sets each matched value's flag to the inverse of its checkbox, then stores and saves the
 * result. A checked entry therefore means visible and an unchecked one means hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.CodeMap;

  internal sealed class PopupMenuOptionsPage : OptionsPageBase
	{
	private IContainer components = null;
	private Label lblVisiblePopupMenuItems;
	private ListView lvwPopupMenu;
	private ColumnHeader colItem;

	public PopupMenuOptionsPage()
	  : base("Popup Menu")
	  {
	  InitializeComponent();

	  // Only the caption label is searchable; the item texts in the list are not registered.
	  GetSearchableControls().AddRange(new System.Collections.Generic.List<Control>
		{
		lblVisiblePopupMenuItems
		});
	  }


	public override void LoadSettings()
	  {
	  try
		{
		// Entries are appended on every call; the lookups below match by tag and take the first
		// entry they find.
		lvwPopupMenu.Items.Add("Go To Definition").Tag = (int)PopupItem.GoToDefinition;
		lvwPopupMenu.Items.Add("Go To End").Tag = (int)PopupItem.GoToEnd;
		lvwPopupMenu.Items.Add("Select In Code").Tag = (int)PopupItem.SelectInCode;
		lvwPopupMenu.Items.Add("Rename").Tag = (int)PopupItem.Rename;
		lvwPopupMenu.Items.Add("Cut").Tag = (int)PopupItem.Cut;
		lvwPopupMenu.Items.Add("Copy").Tag = (int)PopupItem.Copy;
		lvwPopupMenu.Items.Add("Copy Name").Tag = (int)PopupItem.CopyName;
		lvwPopupMenu.Items.Add("Delete").Tag = (int)PopupItem.Delete;
		lvwPopupMenu.Items.Add("Color Label (entire group)").Tag = (int)PopupItem.ColorLabel;
		lvwPopupMenu.Items.Add("Clear Color Labels In Document").Tag = (int)PopupItem.ClearColorLabelsInDocument;
		lvwPopupMenu.Items.Add("Add To User Defined MiniView").Tag = (int)PopupItem.AddToUserDefinedMiniView;
		lvwPopupMenu.Items.Add("Remove From User Defined MiniView").Tag = (int)PopupItem.RemoveFromUserDefinedMiniView;
		lvwPopupMenu.Items.Add("Remove All From User Defined MiniView").Tag = (int)PopupItem.RemoveAllFromUserDefinedMiniView;
		lvwPopupMenu.Items.Add("Add To Global Solution Shortcuts").Tag = (int)PopupItem.AddToGlobalSolutionShortcuts;
		lvwPopupMenu.Items.Add("Remove From Global Solution Shortcuts").Tag = (int)PopupItem.RemoveFromGlobalSolutionShortcuts;
		lvwPopupMenu.Items.Add("Sort (entire popup)").Tag = (int)PopupItem.Sort;
		lvwPopupMenu.Items.Add("Refresh").Tag = (int)PopupItem.Refresh;
		lvwPopupMenu.Items.Add("Expand All Regions").Tag = (int)PopupItem.ExpandAllRegions;
		lvwPopupMenu.Items.Add("Expand Everything").Tag = (int)PopupItem.ExpandEverything;
		lvwPopupMenu.Items.Add("Collapse All Regions").Tag = (int)PopupItem.CollapseAllRegions;
		lvwPopupMenu.Items.Add("Collapse Everything").Tag = (int)PopupItem.CollapseEverything;
		lvwPopupMenu.Items.Add("Reset This Item's Usage Count").Tag = (int)PopupItem.ResetItemUsageCount;
		lvwPopupMenu.Items.Add("Reset All Items' Usage Data").Tag = (int)PopupItem.ClearAllTimeUsageData;
		lvwPopupMenu.Items.Add("Clear Local History").Tag = (int)PopupItem.ClearLocalHistory;

		// Now that all items are added...
		lvwPopupMenu.Columns[0].Width = lvwPopupMenu.Width - 32; // to accommodate for scrollbar and list of checkboxes

		// The stored mask is read once, and each enum value then needs a linear scan of the list
		// to find its entry.
		PopupItemFlags hiddenItems = new PopupItemFlags(Settings.Default.CM_HiddenPopupItems);

		// Enum values that have no entry are only logged, and an exception for one value is logged
		// without stopping the others.
		foreach (PopupItem value in Enum.GetValues(typeof(PopupItem)))
		  {
		  try
			{
			ListViewItem lvi = null;
			foreach (ListViewItem item in lvwPopupMenu.Items)
			  if ((int)item.Tag == (int)value)
				{
				lvi = item;
				break;
				}

			if (lvi != null)
			  {
			  // Checked means visible, so a set hidden flag leaves the box clear.
			  lvi.Checked = !hiddenItems.HasFlag(value);
			  }
			else
			  {
			  DebugLog.LogFormat("Null listview item while manipulating popup item {0} in load operation", new object[] { value.ToString() });
			  }
			}
		  catch (Exception e)
			{
			DebugLog.LogExceptionFormat("Exception while manipulating popup item {0} in load operation", e, new object[] { value.ToString() });
			}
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
		// Starting from the stored mask rather than an empty one keeps the saved state of any enum
		// value that has no list entry.
		PopupItemFlags hiddenItems = new PopupItemFlags(Settings.Default.CM_HiddenPopupItems);

		foreach (PopupItem value in Enum.GetValues(typeof(PopupItem)))
		  {
		  try
			{
			ListViewItem lvi = null;
			foreach (ListViewItem item in lvwPopupMenu.Items)
			  if ((int)item.Tag == (int)value)
				{
				lvi = item;
				break;
				}

			if (lvi != null)
			  {
			  // An unchecked entry sets the hidden flag; for example, clearing Delete and saving
			  // marks PopupItem.Delete as hidden.
			  hiddenItems.SetFlag(value, !lvi.Checked);
			  }
			else
			  {
			  DebugLog.LogFormat("Null listview item while manipulating popup item {0} in save operation", new object[] { value.ToString() });
			  }
			}
		  catch (Exception e)
			{
			DebugLog.LogExceptionFormat("Exception while manipulating popup item {0} in save operation", e, new object[] { value.ToString() });
			}
		  }

		// Written back and saved only after every value has been processed.
		Settings.Default.CM_HiddenPopupItems = hiddenItems.GetFlags();
		Settings.Default.Save();
		}
	  catch (Exception e)
		{
		DebugLog.LogException(e);
		}
	  }


	protected override void Dispose(bool disposing)
	  {
	  if (disposing && components != null)
		{
		components.Dispose();
		}
	  base.Dispose(disposing);
	  }


	private void InitializeComponent()
	  {
	  lblVisiblePopupMenuItems = new Label();
	  lvwPopupMenu = new ListView();
	  colItem = new ColumnHeader();
	  SuspendLayout();
	  //
	  // lblVisiblePopupMenuItems
	  //
	  lblVisiblePopupMenuItems.AutoSize = true;
	  lblVisiblePopupMenuItems.Location = new Point(5, 7);
	  lblVisiblePopupMenuItems.Margin = new Padding(5, 0, 5, 0);
	  lblVisiblePopupMenuItems.Name = "lblVisiblePopupMenuItems";
	  lblVisiblePopupMenuItems.Size = new Size(264, 25);
	  lblVisiblePopupMenuItems.TabIndex = 0;
	  lblVisiblePopupMenuItems.Text = "Visible popup menu items:";
	  //
	  // lvwPopupMenu
	  //
	  lvwPopupMenu.CheckBoxes = true;
	  lvwPopupMenu.Columns.AddRange(new ColumnHeader[] { colItem });
	  lvwPopupMenu.HeaderStyle = ColumnHeaderStyle.None;
	  lvwPopupMenu.Location = new Point(315, 0);
	  lvwPopupMenu.Margin = new Padding(5, 7, 5, 7);
	  lvwPopupMenu.Name = "lvwPopupMenu";
	  lvwPopupMenu.Size = new Size(684, 699);
	  lvwPopupMenu.TabIndex = 1;
	  lvwPopupMenu.UseCompatibleStateImageBehavior = false;
	  lvwPopupMenu.View = View.Details;
	  //
	  // PopupMenu
	  //
	  AutoScaleDimensions = new SizeF(192f, 192f);
	  AutoScaleMode = AutoScaleMode.Dpi;
	  Controls.Add(lblVisiblePopupMenuItems);
	  Controls.Add(lvwPopupMenu);
	  Margin = new Padding(5, 7, 5, 7);
	  MaximumSize = new Size(1000, 700);
	  MinimumSize = new Size(1000, 700);
	  Name = "PopupMenu";
	  Size = new Size(1000, 700);
	  ResumeLayout(false);
	  PerformLayout();
	  }
	}
