/*
 * Options page that copies the CodeMap settings into its controls on load and writes them back on
 * save. Language, side and storage-location changes raise the settings-changed flag only when the
 * value differs. The storage option also migrates each project's data file when the location
 * moves. The remaining options are written on every save, and the auto-hide checkbox decides which
 * dependent controls are enabled.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Settings = SyvoRix.CodeSMART.Features.CodeMap.Settings;

internal sealed partial class CodeMapGeneralPage : OptionsPageBase
{
	public CodeMapGeneralPage() : base("General")
	{
		InitializeComponent();		
		// Adds these controls to the base page's searchable list. The language checkboxes, cmbSide
		// and the two explanatory labels are left out.
		GetSearchableControls().AddRange(new List<Control>{ lblLang, lblSide, chkAutoHide, chkDoNotAutohide, chkAutoHideShowOnlyOnLabelHover, chkSingleClickNavigation, chkExpandMethodOnNavigate, chkFullRebuildAtSave, chkStoreToProjectFolder});
	}

	void OnPageLoad(object sender, EventArgs e)
	{
		// Runs on Load, once the designer has created and placed the controls.
		AlignRow(lblLang, chkEnableForCS, chkEnableForVB);
		AlignRow(lblSide, cmbSide);
	}

				//------------------------------------------------------------------------------
	public override void LoadSettings()
	{
		try
		{
			chkEnableForCS.Checked = Settings.Default.CM_EnabledInCS;
			chkEnableForVB.Checked = Settings.Default.CM_EnabledInVB;
			chkStoreToProjectFolder.Checked = Settings.Default.CM_StoreVS10xFileAtProjectRoot;
			// Index 0 is Left and 1 is Right, matching the combo's item order.
			cmbSide.SelectedIndex = Settings.Default.CM_Side;
			chkAutoHide.Checked = Settings.Default.CM_AutoHideMode;
			chkDoNotAutohide.Checked = Settings.Default.CM_NoAutohideOnKeyboardFocus;
			// Setting Checked fires CheckedChanged only when the value changes, so the dependent
			// controls are synced explicitly here.
			chkDoNotAutohide.Enabled = chkAutoHide.Checked;

			chkAutoHideShowOnlyOnLabelHover.Checked = Settings.Default.CM_InAutoHideModeShowOnlyOnLabelHover;
			chkAutoHideShowOnlyOnLabelHover.Enabled = chkAutoHide.Checked;
			lblAutoHideShowOnlyOnLabelHover.Enabled = chkAutoHide.Checked;
			
			chkSingleClickNavigation.Checked = Settings.Default.CM_SingleClickNavigation;
			chkExpandMethodOnNavigate.Checked = Settings.Default.CM_ExpandMethodOnNavigation;
			chkFullRebuildAtSave.Checked = Settings.Default.CM_FullRefreshAtSave;
		}
		catch (Exception exception)
		{
			// A failure is logged and leaves the remaining controls at their current values.
			DebugLog.LogException(exception);
		}
	}

				//------------------------------------------------------------------------------
	public override void SaveSettings()
	{
		try
		{
			if (chkEnableForCS.Checked != Settings.Default.CM_EnabledInCS)
			{
				Settings.Default.CM_EnabledInCS = chkEnableForCS.Checked;
				SetSettingsChanged(true);
			}
			if (chkEnableForVB.Checked != Settings.Default.CM_EnabledInVB)
			{
				Settings.Default.CM_EnabledInVB = chkEnableForVB.Checked;
				SetSettingsChanged(true);
			}

			if (chkStoreToProjectFolder.Checked != Settings.Default.CM_StoreVS10xFileAtProjectRoot)
			{
				// The location is read before and after flipping the setting. If it moved, every
				// project's file is migrated to the new location.
				StorageLocation pathSettingsOld =
					PackageServices.GetPackage().GetCodeMapState().CodeMapData.GetStorageLocation();

				Settings.Default.CM_StoreVS10xFileAtProjectRoot = chkStoreToProjectFolder.Checked;
				StorageLocation pathSettingsNew =
					PackageServices.GetPackage().GetCodeMapState().CodeMapData.GetStorageLocation();

				if (pathSettingsOld != pathSettingsNew)
				{
					foreach (EnvDTE.Project project in ProjectItemHelper.GetAllProjects())
					{
						PackageServices.GetPackage().GetCodeMapState().CodeMapData
							.MigrateFile(project , pathSettingsNew);
					}

					SetSettingsChanged(true);
				}
			}
			if (cmbSide.SelectedIndex != Settings.Default.CM_Side)
			{
				Settings.Default.CM_Side = cmbSide.SelectedIndex;
				SetSettingsChanged(true);
			}
			// These options are written on every save without raising the settings-changed flag.
			Settings.Default.CM_AutoHideMode = chkAutoHide.Checked;
			Settings.Default.CM_NoAutohideOnKeyboardFocus = chkDoNotAutohide.Checked;
			Settings.Default.CM_InAutoHideModeShowOnlyOnLabelHover = chkAutoHideShowOnlyOnLabelHover.Checked;
			Settings.Default.CM_SingleClickNavigation = chkSingleClickNavigation.Checked;
			Settings.Default.CM_ExpandMethodOnNavigation = chkExpandMethodOnNavigate.Checked;
			Settings.Default.CM_FullRefreshAtSave = chkFullRebuildAtSave.Checked;
			Settings.Default.Save();
		}
		catch(Exception exception)
		{
			DebugLog.LogException(exception);
		}
	}

				//------------------------------------------------------------------------------
	void chkAutoHide_CheckedChanged(object sender, EventArgs e)
	{
		// Dependent options are editable only while auto hide is on, and their checked values are
		// kept.
		chkDoNotAutohide.Enabled = chkAutoHide.Checked;
		chkAutoHideShowOnlyOnLabelHover.Enabled = chkAutoHide.Checked;
		lblAutoHideShowOnlyOnLabelHover.Enabled = chkAutoHide.Checked;
	}
}
