using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Task = System.Threading.Tasks.Task;

namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// The extension's package: Visual Studio loads it at start-up (with or without a solution). Its
	/// initialisation fills PackageServices, checks the licence and creates the feature hosts, whose
	/// constructors register their commands. Each host that needs more than this file is created in
	/// its own part (CSPackage.&lt;Feature&gt;.cs), beside its tool window registration and accessor.
	/// </summary>
	[PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
	// ViewGuids.SecondGuid: the package GUID the command table names beside the command set.
	[Guid(CSPackage.PackageGuidString)]
	[ProvideMenuResource("Menus.ctmenu", 1)]
	[ProvideAutoLoad(VSConstants.UICONTEXT.NoSolution_string, PackageAutoLoadFlags.BackgroundLoad)]
	[ProvideAutoLoad(VSConstants.UICONTEXT.SolutionExists_string, PackageAutoLoadFlags.BackgroundLoad)]
	public sealed partial class CSPackage : Microsoft.VisualStudio.Shell.AsyncPackage {
		#region Fields

		public const string PackageGuidString = "8C40265E-9FDB-4f54-A0FD-EBB72B7D0476";

		private readonly List<ToolMenuHost> hosts = new List<ToolMenuHost>();

		#endregion Fields
		#region Events

		/// <summary>
		/// Raised when Visual Studio's own options change (the colour theme), so margins and formats
		/// that follow the theme redraw.
		/// </summary>
		internal event EventHandler VsOptionsChanged;

		/// <summary>
		/// Raised when the extension's options are saved (the settings of any host).
		/// </summary>
		internal event EventHandler CsOptionsChanged;

		#endregion Events
		#region Initialization

		protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress) {
			await base.InitializeAsync(cancellationToken, progress);
			// The services below and the command registration are used on the main thread only.
			await JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

			PackageServices.Initialize(this);

			// The features stay off until the licence check lets them on.
			PackageServices.Activation = ActivationState.Expired;
			ApplyLicenseCheck();

			// Only now: every host constructor registers its commands through
			// PackageServices.GetCommandService().
			CreateHosts();

			VSColorTheme.ThemeChanged += OnThemeChanged;
		}

		/// <summary>
		/// Sets PackageServices.Activation from LicenseChecker.CheckLicense (CSPackage.License.cs).
		/// </summary>
		partial void ApplyLicenseCheck();

		/// <summary>
		/// The order here is the order of the hosts in the options dialog.
		/// </summary>
		private void CreateHosts() {
			CreateSuperFind();
			CreateStringsReview();
			CreateCodeFlowExplorer();
			CreateCodeMapState();
			CreateCodeHighlighting();
			CreateHost(() => new EditorEnhancementsPage());
			CreateHost(() => new RichCommentsOptions());
			CreateSuperCopyPaste();
			CreateHost(() => new SelectionPopupHost());
			CreateHost(() => new AboutSettingsPage());
		}

		partial void CreateSuperFind();
		partial void CreateStringsReview();
		partial void CreateCodeFlowExplorer();
		partial void CreateCodeMapState();
		partial void CreateCodeHighlighting();
		partial void CreateSuperCopyPaste();

		private T CreateHost<T>(Func<T> create) where T : ToolMenuHost {
			T host = create();
			hosts.Add(host);
			// Each host has a settings object of its own (or none).
			ApplicationSettingsBase settings = host.GetSettings();
			if (settings != null)
				settings.SettingsSaving += OnSettingsSaving;
			return host;
		}

		#endregion Initialization
		#region Accessors

		/// <summary>
		/// The feature hosts in creation order; the options dialog lists them in this order.
		/// </summary>
		internal List<ToolMenuHost> GetHosts() {
			return hosts;
		}

		/// <summary>
		/// The package's single instance of a tool window pane, created on first use.
		/// </summary>
		internal T FindToolWindow<T>() where T : ToolWindowPane {
			return FindToolWindow(typeof(T), 0, true) as T;
		}

		#endregion Accessors
		#region Event Raisers

		internal void OnVsOptionsChanged() {
			EventHandler handler = VsOptionsChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		internal void OnCsOptionsChanged() {
			EventHandler handler = CsOptionsChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private void OnThemeChanged(ThemeChangedEventArgs e) {
			try {
				OnVsOptionsChanged();
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		/// <summary>
		/// The new values are already in the settings object when it saves, so listeners read them.
		/// </summary>
		private void OnSettingsSaving(object sender, CancelEventArgs e) {
			try {
				OnCsOptionsChanged();
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		#endregion Event Raisers

		protected override void Dispose(bool disposing) {
			if (disposing) {
				VSColorTheme.ThemeChanged -= OnThemeChanged;
				foreach (ToolMenuHost host in hosts) {
					ApplicationSettingsBase settings = host.GetSettings();
					if (settings != null)
						settings.SettingsSaving -= OnSettingsSaving;
				}
			}
			base.Dispose(disposing);
		}
	}
}
