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
	public static ActivationState Activation;

	private static string indentText;
	#endregion Private Fields
	#region Constructor

	static PackageServices() {
		// Seeds the indent with as many spaces as the editor's default tab size.
		akd(new string(' ', new Microsoft.VisualStudio.Text.Editor.TabSize().Default));
	}

	#endregion // Constructor
}
