internal static partial class PackageServices {
	#region Private Fields

	/// <summary>
	/// Major.minor of this assembly, e.g. version 5.3.1 gives "5.3".
	/// </summary>
	private static readonly string versionText = string.Format("{0}.{1}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor);
	// == globals
	private static SyvoRix.CodeSMART.Package.CSPackage package;

	private static PersistenceManager persistenceManager;
	private static Microsoft.VisualStudio.Shell.OleMenuCommandService menuCommandService;
	private static Microsoft.VisualStudio.TextManager.Interop.IVsTextManager textManager;
	private static Microsoft.VisualStudio.Editor.IVsEditorAdaptersFactoryService editorAdapters;
	private static Microsoft.VisualStudio.Text.Outlining.IOutliningManagerService outliningManagerService;
	private static Microsoft.VisualStudio.ComponentModelHost.IComponentModel componentModel;
	private static Microsoft.VisualStudio.Shell.Interop.IVsUIShell uiShell;
	private static Microsoft.VisualStudio.Shell.Interop.IVsStatusbar statusbar;
	private static EnvDTE80.DTE2 dte;
	private static System.IServiceProvider serviceProvider;
	private static System.Windows.Media.FontFamily fontFamily;
	private static double fontSize;
	private static ClassificationFormatCache formatCache;
	// Closed until the licence check opens it: taggers and margins can read it before the package has
	// initialised.
	public static ActivationState Activation = ActivationState.Expired;

	private static string indentText;
	#endregion Private Fields
	#region Constructor

	static PackageServices() {
		// Seeds the indent with as many spaces as the editor's default tab size.
		SetIndentText(new string(' ', new Microsoft.VisualStudio.Text.Editor.TabSize().Default));
	}

	#endregion // Constructor

	#region Initialization

	/// <summary>
	/// Fills every service field from the package; the package calls it on the main thread before
	/// it creates the feature hosts, whose constructors register commands through GetCommandService.
	/// </summary>
	internal static void Initialize(SyvoRix.CodeSMART.Package.CSPackage value) {
		package = value;
		serviceProvider = value;
		System.IServiceProvider provider = value;
		menuCommandService = provider.GetService(typeof(System.ComponentModel.Design.IMenuCommandService)) as Microsoft.VisualStudio.Shell.OleMenuCommandService;
		dte = provider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SDTE)) as EnvDTE80.DTE2;
		uiShell = provider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsUIShell)) as Microsoft.VisualStudio.Shell.Interop.IVsUIShell;
		statusbar = provider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsStatusbar)) as Microsoft.VisualStudio.Shell.Interop.IVsStatusbar;
		textManager = provider.GetService(typeof(Microsoft.VisualStudio.TextManager.Interop.SVsTextManager)) as Microsoft.VisualStudio.TextManager.Interop.IVsTextManager;
		componentModel = provider.GetService(typeof(Microsoft.VisualStudio.ComponentModelHost.SComponentModel)) as Microsoft.VisualStudio.ComponentModelHost.IComponentModel;
		if (componentModel != null) {
			editorAdapters = componentModel.GetService<Microsoft.VisualStudio.Editor.IVsEditorAdaptersFactoryService>();
			outliningManagerService = componentModel.GetService<Microsoft.VisualStudio.Text.Outlining.IOutliningManagerService>();
		}
		formatCache = new ClassificationFormatCache();
		persistenceManager = new PersistenceManager();
		if (dte != null)
			persistenceManager.ConnectSolutionEvents(dte.Events.SolutionEvents);
		ReadEditorFont();
	}

	/// <summary>
	/// Takes the text editor's font from Tools/Options (Fonts and Colors); an editor view replaces
	/// it later through SetEditorFontFamily/SetEditorFontSize. Without the setting the fields stay
	/// unset (null family, size 0).
	/// </summary>
	private static void ReadEditorFont() {
		try {
			EnvDTE.Properties properties = dte.get_Properties("FontsAndColors", "TextEditor");
			string family = properties.Item("FontFamily").Value as string;
			if (!string.IsNullOrEmpty(family))
				SetEditorFontFamily(new System.Windows.Media.FontFamily(family));
			// The option is in points; WPF sizes are in device-independent pixels (1/96 inch).
			SetEditorFontSize(System.Convert.ToDouble(properties.Item("FontSize").Value) * 96.0 / 72.0);
		} catch (System.Exception ex) {
			DebugLog.LogException("Reading the text editor font", ex);
		}
	}

	#endregion Initialization
	#region Accessors

	public static SyvoRix.CodeSMART.Package.CSPackage GetPackage() {
		return package;
	}

	public static Microsoft.VisualStudio.Shell.OleMenuCommandService GetCommandService() {
		return menuCommandService;
	}

	public static System.IServiceProvider GetServiceProvider() {
		return serviceProvider;
	}

	public static EnvDTE80.DTE2 GetDte() {
		return dte;
	}

	public static Microsoft.VisualStudio.Shell.Interop.IVsStatusbar GetStatusBar() {
		return statusbar;
	}

	public static Microsoft.VisualStudio.ComponentModelHost.IComponentModel GetComponentModel() {
		return componentModel;
	}

	public static Microsoft.VisualStudio.Text.Outlining.IOutliningManagerService GetOutliningManagerService() {
		return outliningManagerService;
	}

	public static Microsoft.VisualStudio.Editor.IVsEditorAdaptersFactoryService GetEditorAdaptersFactory() {
		return editorAdapters;
	}

	public static ClassificationFormatCache GetFormatCache() {
		return formatCache;
	}

	/// <summary>
	/// The WPF view of the text manager's active view; null when no text view is active.
	/// </summary>
	public static Microsoft.VisualStudio.Text.Editor.IWpfTextView GetActiveTextView() {
		if (textManager == null || editorAdapters == null)
			return null;

		Microsoft.VisualStudio.TextManager.Interop.IVsTextView activeView;
		// mustHaveFocus = 1: only a view that has the focus counts as active.
		if (textManager.GetActiveView(1, null, out activeView) != Microsoft.VisualStudio.VSConstants.S_OK || activeView == null)
			return null;

		return editorAdapters.GetWpfTextView(activeView);
	}

	/// <summary>
	/// Makes the shell query the commands' state again (enabled, checked, combo contents) instead of
	/// waiting for its next idle refresh.
	/// </summary>
	public static void RefreshCommands() {
		if (uiShell != null)
			uiShell.UpdateCommandUI(0);
	}

	public static System.Windows.Media.FontFamily GetEditorFontFamily() {
		return fontFamily;
	}

	public static void SetEditorFontFamily(System.Windows.Media.FontFamily value) {
		fontFamily = value;
	}

	public static double GetEditorFontSize() {
		return fontSize;
	}

	public static void SetEditorFontSize(double value) {
		fontSize = value;
	}

	/// <summary>
	/// The text that stands for one tab when tabs are expanded.
	/// </summary>
	public static string GetIndentText() {
		return indentText;
	}

	public static void SetIndentText(string value) {
		indentText = value;
	}

	#endregion Accessors
}
