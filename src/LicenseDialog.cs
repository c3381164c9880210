/*
 * A modal license dialog from which the user can open the shop page or paste a key from the
 * clipboard; ShowLicenseDialog reports whether a key was accepted. A key that passes the quick
 * format check is stored in the AkFullText setting, yesNo becomes 1, and the dialog hides, which
 * ends the modal loop. Without an accepted key, yesNo stays 0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CodeSmartSettings = SyvoRix.CodeSMART.Settings;

/// <summary>
/// Displayed when the license has expired or the product runs as trialware; accepts a license key
/// pasted from the clipboard.
/// </summary>
internal sealed class LicenseDialog : Form
{
  #region Fields and properties

  /// <summary>
  /// Holds 0 until a pasted key is accepted, then 1; ShowLicenseDialog returns this value.
  /// </summary>
  private int yesNo;
  private IContainer components;
  private Label lblInfo;
  private Button btnPaste;
  private Label lblStep1;
  private Label lblStep1Text;
  private Button btnVisitShop;
  private Label lblStep2Text;
  private Label lblStep2;
  private Label lblStatus;
  private Label lblIntro;
  private Label lblNote;
  private GroupBox grpHeader;

  #endregion

  #region Instance methods

  public LicenseDialog(bool isTrialWare)
  {
    InitializeComponent();
    if (isTrialWare)
    {
      // Rewrites the designer banner text and centers the dialog on its owner instead of using the
      // designer's CenterScreen.
      lblInfo.Text = lblInfo.Text.Replace("has expired", "is trialware");
      StartPosition = FormStartPosition.CenterParent;
    }
  }


  public LicenseDialog(string message)
  {
    InitializeComponent();
    lblInfo.Text = lblInfo.Text.Replace("has expired", message);
    StartPosition = FormStartPosition.CenterParent;
  }


  public int ShowLicenseDialog()
  {
    ShowDialog();
    return yesNo;
  }


  private void PasteClick(object sender, EventArgs e)
  {
    try
      {
      var txt = Clipboard.GetText();
      // Only a length over 100 characters and the "#$a" prefix are checked here.
      if (txt.Length > 100 && txt.StartsWith("#$a"))
      {
        CodeSmartSettings.Default.AkFullText = txt;
        yesNo = 1;
        MessageBox.Show("License key successfully entered. Please restart Visual Studio.", "Licensing Status",
                         MessageBoxButtons.OK, MessageBoxIcon.Information);
        Hide();
      }
      else
      {
        MessageBox.Show("The clipboard does not contain a valid CodeSMART license key.", "Problem",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }


  private void BuyClick(object sender, EventArgs e)
  {
    try
    {
      System.Diagnostics.Process.Start("http://www.vendor.example/purchase.php");
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }


  private void FormKeyDown(object sender, KeyEventArgs e)
  {
    // KeyPreview is on, so Escape reaches the form from any focused control and closes it without
    // accepting a key.
    if (e.KeyCode == Keys.Escape)
      Hide();
  }

  #endregion

  #region Designer

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    var resources = new ComponentResourceManager(typeof(LicenseDialog));
    lblInfo = new Label();
    btnPaste = new Button();
    lblStep1 = new Label();
    lblStep1Text = new Label();
    btnVisitShop = new Button();
    lblStep2Text = new Label();
    lblStep2 = new Label();
    lblStatus = new Label();
    lblIntro = new Label();
    lblNote = new Label();
    grpHeader = new GroupBox();
    SuspendLayout();
    // 
    // lblInfo
    // 
    lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblInfo.BackColor = Color.White;
    lblInfo.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    lblInfo.Location = new Point(24, 24);
    lblInfo.Margin = new Padding(6, 0, 6, 0);
    lblInfo.Name = "label1";
    lblInfo.Size = new Size(939, 74);
    lblInfo.TabIndex = 4;
    lblInfo.Text = "Your CodeSMART subscription license has expired. Subscription renewal is a quick and straightforward process - no reason to stay without your CodeSMART!";
    // 
    // btnPaste
    // 
    btnPaste.FlatAppearance.BorderColor = SystemColors.ControlDark;
    btnPaste.FlatAppearance.MouseOverBackColor = Color.FromArgb(254, 217, 91);
    btnPaste.Location = new Point(60, 540);
    btnPaste.Margin = new Padding(6, 6, 6, 6);
    btnPaste.Name = "btnPaste";
    btnPaste.Size = new Size(174, 50);
    btnPaste.TabIndex = 2;
    btnPaste.Text = "&Paste && Use";
    btnPaste.UseVisualStyleBackColor = true;
    btnPaste.Click += new EventHandler(PasteClick);
    // 
    // lblStep1
    // 
    lblStep1.AutoSize = true;
    lblStep1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    lblStep1.Location = new Point(24, 196);
    lblStep1.Margin = new Padding(6, 0, 6, 0);
    lblStep1.Name = "label2";
    lblStep1.Size = new Size(89, 27);
    lblStep1.TabIndex = 5;
    lblStep1.Text = "Step 1.";
    // 
    // lblStep1Text
    // 
    lblStep1Text.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblStep1Text.Location = new Point(56, 236);
    lblStep1Text.Margin = new Padding(6, 0, 6, 0);
    lblStep1Text.Name = "label4";
    lblStep1Text.Size = new Size(872, 92);
    lblStep1Text.TabIndex = 6;
    lblStep1Text.Text = "Point your web browser to our e-shop (our web site is www.vendor.example) and place an order.";
    // 
    // btnVisitShop
    // 
    btnVisitShop.FlatAppearance.BorderColor = SystemColors.ControlDark;
    btnVisitShop.FlatAppearance.MouseOverBackColor = Color.FromArgb(254, 217, 91);
    btnVisitShop.Location = new Point(60, 312);
    btnVisitShop.Margin = new Padding(6, 6, 6, 6);
    btnVisitShop.Name = "btnVisitShop";
    btnVisitShop.Size = new Size(174, 50);
    btnVisitShop.TabIndex = 1;
    btnVisitShop.Text = "&Visit Us";
    btnVisitShop.UseVisualStyleBackColor = true;
    btnVisitShop.Click += new EventHandler(BuyClick);
    // 
    // lblStep2Text
    // 
    lblStep2Text.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblStep2Text.Location = new Point(56, 432);
    lblStep2Text.Margin = new Padding(6, 0, 6, 0);
    lblStep2Text.Name = "label5";
    lblStep2Text.Size = new Size(864, 118);
    lblStep2Text.TabIndex = 8;
    lblStep2Text.Text = resources.GetString("label5.Text");
    // 
    // lblStep2
    // 
    lblStep2.AutoSize = true;
    lblStep2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    lblStep2.Location = new Point(24, 392);
    lblStep2.Margin = new Padding(6, 0, 6, 0);
    lblStep2.Name = "label6";
    lblStep2.Size = new Size(89, 27);
    lblStep2.TabIndex = 7;
    lblStep2.Text = "Step 2.";
    // 
    // lblStatus
    // 
    lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblStatus.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    lblStatus.Location = new Point(24, 676);
    lblStatus.Margin = new Padding(6, 0, 6, 0);
    lblStatus.Name = "lblStatus";
    lblStatus.Size = new Size(926, 84);
    lblStatus.TabIndex = 9;
    lblStatus.Text = "You can access this dialog later by using the 'CodeSMART' entry on the main menu, 'CodeSMART Controller' submenu, then the 'About' section.";
    // 
    // lblIntro
    // 
    lblIntro.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblIntro.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    lblIntro.Location = new Point(24, 134);
    lblIntro.Margin = new Padding(6, 0, 6, 0);
    lblIntro.Name = "label3";
    lblIntro.Size = new Size(932, 62);
    lblIntro.TabIndex = 10;
    lblIntro.Text = "Registering or renewing your license is a simple 2-step process:";
    // 
    // lblNote
    // 
    lblNote.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblNote.Location = new Point(56, 608);
    lblNote.Margin = new Padding(6, 0, 6, 0);
    lblNote.Name = "label7";
    lblNote.Size = new Size(894, 64);
    lblNote.TabIndex = 11;
    lblNote.Text = "Note: For multi-seat purchases, you will receive one private key for each seat.";
    // 
    // grpHeader
    // 
    grpHeader.BackColor = Color.White;
    grpHeader.Location = new Point(-16, -22);
    grpHeader.Margin = new Padding(6, 6, 6, 6);
    grpHeader.Name = "grpgroupBox2";
    grpHeader.Padding = new Padding(6, 6, 6, 6);
    grpHeader.Size = new Size(1126, 134);
    grpHeader.TabIndex = 13;
    grpHeader.TabStop = false;
    // 
    // LicenseDialog
    // 
    AutoScaleDimensions = new SizeF(192F, 192F);
    AutoScaleMode = AutoScaleMode.Dpi;
    ClientSize = new Size(992, 758);
    Controls.Add(lblNote);
    Controls.Add(lblIntro);
    Controls.Add(lblStatus);
    Controls.Add(lblStep2);
    Controls.Add(btnVisitShop);
    Controls.Add(lblStep1Text);
    Controls.Add(lblStep1);
    Controls.Add(btnPaste);
    Controls.Add(lblInfo);
    Controls.Add(grpHeader);
    Controls.Add(lblStep2Text);
    Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
    FormBorderStyle = FormBorderStyle.FixedDialog;
    KeyPreview = true;
    Margin = new Padding(6, 6, 6, 6);
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "FAuth";
    StartPosition = FormStartPosition.CenterScreen;
    Text = "CodeSMART - Licensing";
    KeyDown += new KeyEventHandler(FormKeyDown);
    ResumeLayout(false);
    PerformLayout();
  }

  #endregion
}
