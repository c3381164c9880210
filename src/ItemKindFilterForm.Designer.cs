using System;
using Microsoft.VisualStudio.Text.Editor;

internal sealed class ItemKindFilterForm : System.Windows.Forms.Form
{
  private readonly CodeMapSettings loadedOptions;
  private System.ComponentModel.IContainer components = null;
  private System.Windows.Forms.Button btnOK;
  private System.Windows.Forms.Button btnCancel;
  private System.Windows.Forms.ListView listView1;
  private System.Windows.Forms.Button btnCheckAll;
  private System.Windows.Forms.Button btnUncheckAll;
  private System.Windows.Forms.ColumnHeader levelHeader;
  private System.Windows.Forms.ImageList imageListVS2012;

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the ItemKindFilterForm class.
  /// </summary>
  public ItemKindFilterForm()
  {
    InitializeComponent();
  }

  /// <summary>
  /// Initializes a new instance of the ItemKindFilterForm class.
  /// </summary>
  /// <param name="loadedOptions">The options to show and save.</param>
  public ItemKindFilterForm(CodeMapSettings loadedOptions)
  {
    InitializeComponent();
    this.loadedOptions = loadedOptions;
  }

  #endregion Constructors

  #region Methods


  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Handles the Click event of the btnOK control.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
  private void btnOK_Click(object sender, EventArgs e)
  {
    if (loadedOptions != null)
    {
      for (int i = 0; i < listView1.Items.Count; i++)
      {
        loadedOptions.ShowItemKinds()[i] = listView1.Items[i].Checked;
        // Saved too: every save of the settings reloads them (LoadSettings reads these back).
        SyvoRix.CodeSMART.Features.CodeMap.Settings.Default["CM_ShowItemKind_" + (SyvoRix.CodeSMART.Features.CodeMap.CodeMapItemKind)i] = listView1.Items[i].Checked;
      }
      SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.Save();
    }
    else
    {
      DebugLog.LogMessage("PROBLEM: Cannot save FFilter options, null_loadedOptions");
    }

    this.DialogResult = System.Windows.Forms.DialogResult.OK;
    this.Close();
  }

  /// <summary>
  /// Handles the Load event of the form.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
  private void FFilter_Load(object sender, EventArgs e)
  {
    if (loadedOptions != null)
    {
      for (int i = 0; i < loadedOptions.ShowItemKinds().Length - 1; i++)
      {
        listView1.Items[i].Checked = loadedOptions.ShowItemKinds()[i];
      }
    }
    else
    {
      DebugLog.LogMessage("PROBLEM: Cannot initialize FFilter, null _loadedOptions");
    }

  }

  /// <summary>
  /// Handles the Click event of the btnCheckAll control.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
  private void btnCheckAll_Click(object sender, EventArgs e)
  {
    for (int i = 0; i < listView1.Items.Count; i++)
    {
      listView1.Items[i].Checked = true;
    }

  }

  /// <summary>
  /// Handles the Click event of the btnUncheckAll control.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
  private void btnUncheckAll_Click(object sender, EventArgs e)
  {
    for (int i = 0; i < listView1.Items.Count; i++)
    {
      listView1.Items[i].Checked = false;
    }

  }
  #endregion Methods

  #region Windows Form Designer generated code

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Constants", 0);
    System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Constructors", 1);
    System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Enum Items", 2);
    System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Events", 3);
    System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Methods - Regular", 4);
    System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Methods - Event Handlers", 5);
    System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Methods - Overrides", 6);
    System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Operators", 10);
    System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Properties - Regular", 7);
    System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("Properties - Overrides", 8);
    System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Fields", 9);
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemKindFilterForm));
    this.btnOK = new System.Windows.Forms.Button();
    this.btnCancel = new System.Windows.Forms.Button();
    this.listView1 = new System.Windows.Forms.ListView();
    this.levelHeader = new System.Windows.Forms.ColumnHeader();
    this.btnCheckAll = new System.Windows.Forms.Button();
    this.btnUncheckAll = new System.Windows.Forms.Button();
    this.imageListVS2012 = new System.Windows.Forms.ImageList(this.components);
    this.SuspendLayout();
    // 
    // btnOK
    // 
    this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.btnOK.Location = new System.Drawing.Point(690, 28);
    this.btnOK.Margin = new System.Windows.Forms.Padding(6);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new System.Drawing.Size(174, 50);
    this.btnOK.TabIndex = 1;
    this.btnOK.Text = "&OK";
    this.btnOK.UseVisualStyleBackColor = true;
    this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
    // 
    // btnCancel
    // 
    this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.btnCancel.Location = new System.Drawing.Point(690, 90);
    this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new System.Drawing.Size(174, 50);
    this.btnCancel.TabIndex = 2;
    this.btnCancel.Text = "&Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    // 
    // listView1
    // 
    this.listView1.CheckBoxes = true;
    this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
          this.levelHeader});
    this.listView1.FullRowSelect = true;
    this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
    listViewItem1.StateImageIndex = 0;
    listViewItem2.StateImageIndex = 0;
    listViewItem3.StateImageIndex = 0;
    listViewItem4.StateImageIndex = 0;
    listViewItem5.StateImageIndex = 0;
    listViewItem6.StateImageIndex = 0;
    listViewItem7.StateImageIndex = 0;
    listViewItem8.StateImageIndex = 0;
    listViewItem9.StateImageIndex = 0;
    listViewItem10.StateImageIndex = 0;
    listViewItem11.StateImageIndex = 0;
    this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
          listViewItem1,
          listViewItem2,
          listViewItem3,
          listViewItem4,
          listViewItem5,
          listViewItem6,
          listViewItem7,
          listViewItem8,
          listViewItem9,
          listViewItem10,
          listViewItem11});
    this.listView1.Location = new System.Drawing.Point(28, 28);
    this.listView1.Margin = new System.Windows.Forms.Padding(6);
    this.listView1.Name = "listView1";
    this.listView1.Size = new System.Drawing.Size(634, 428);
    this.listView1.SmallImageList = this.imageListVS2012;
    this.listView1.TabIndex = 3;
    this.listView1.UseCompatibleStateImageBehavior = false;
    this.listView1.View = System.Windows.Forms.View.Details;
    // 
    // levelHeader
    // 
    this.levelHeader.Width = 227;
    // 
    // btnCheckAll
    // 
    this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.btnCheckAll.Location = new System.Drawing.Point(688, 348);
    this.btnCheckAll.Margin = new System.Windows.Forms.Padding(6);
    this.btnCheckAll.Name = "btnCheckAll";
    this.btnCheckAll.Size = new System.Drawing.Size(174, 50);
    this.btnCheckAll.TabIndex = 4;
    this.btnCheckAll.Text = "Check &All";
    this.btnCheckAll.UseVisualStyleBackColor = true;
    this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
    // 
    // btnUncheckAll
    // 
    this.btnUncheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.btnUncheckAll.Location = new System.Drawing.Point(688, 410);
    this.btnUncheckAll.Margin = new System.Windows.Forms.Padding(6);
    this.btnUncheckAll.Name = "btnUncheckAll";
    this.btnUncheckAll.Size = new System.Drawing.Size(174, 50);
    this.btnUncheckAll.TabIndex = 5;
    this.btnUncheckAll.Text = "&Uncheck All";
    this.btnUncheckAll.UseVisualStyleBackColor = true;
    this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
    // 
    // imageListVS2012
    // 
    this.imageListVS2012.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListVS2012.ImageStream")));
    this.imageListVS2012.TransparentColor = System.Drawing.Color.Transparent;
    this.imageListVS2012.Images.SetKeyName(0, "xconst~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(1, "xconstructor~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(2, "xenumitem~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(3, "xevent~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(4, "xmethod~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(5, "xmethod-eventhandler~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(6, "xmethod-override~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(7, "xproperty~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(8, "xproperty-override~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(9, "xvar~vs11L.ico");
    this.imageListVS2012.Images.SetKeyName(10, "xoperator~vs11L.ico");
    // 
    // FFilter
    // 
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new System.Drawing.Size(886, 490);
    this.Controls.Add(this.btnUncheckAll);
    this.Controls.Add(this.btnCheckAll);
    this.Controls.Add(this.listView1);
    this.Controls.Add(this.btnCancel);
    this.Controls.Add(this.btnOK);
    this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.Margin = new System.Windows.Forms.Padding(6);
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "FFilter";
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "Filter By Item Kind";
    this.Load += new System.EventHandler(this.FFilter_Load);
    this.ResumeLayout(false);

  }

  #endregion Windows Form Designer generated code
}
