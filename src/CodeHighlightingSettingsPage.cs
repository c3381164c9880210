using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using SyvoRix.CodeSMART.Features.CodeHighlighting;
using SyvoRix.CodeSMART.Features.CodeMarker;

/// <summary>
/// Options host of the code highlighting pages and commands.
/// </summary>
internal sealed class CodeHighlightingSettingsPage : ToolMenuHost
{
	private IEditorOperations editorOperations;

	/// <summary>
	/// Commands are added in menu order; the separator splits the two command groups.
	/// </summary>
	public CodeHighlightingSettingsPage() : base("Code Highlighting", SyvoRix.CodeSMART.Features.CodeMarker.Settings.Default, null) { }

	public IEditorOperations GetEditorOperations()
	{
		return editorOperations;
	}

	public void SetEditorOperations(IEditorOperations operations)
	{
		editorOperations = operations;
	}

	protected override void Initialize()
	{
		GetCommands().Add(new ColorKeyCommand(this));
		GetCommands().Add(new GreenHighlightCommand(this));
		GetCommands().Add(new ProductCommand(this));
		GetCommands().Add(new CodeHighlightingItem(this));

		GetCommands().Add(new DashSeparatorCommand(this));
		GetCommands().Add(new CommandRegistration(this));
		GetCommands().Add(new FullHighlightCommand(this));
	}

	internal override void BuildFeatureGroups()
	{
		var consoleWrite = new FeatureGroup("Code Highlighting");
		GetGroups().Add(consoleWrite);
		consoleWrite.Pages().Add(new CodeMarkerOptionsPage());
	}

	/// <summary>
	/// Gets the onscreen markup provider of the active text view.
	/// </summary>
	/// <returns></returns>
	public MarkerSpansProvider GetActiveCodeMarker()
	{
		return GetCodeMarkerForView(TextViewHelpers.GetActiveWpfTextView());
	}

	/// <summary>
	/// Gets the onscreen markup provider of a text view.
	/// </summary>
	/// <param name="textView"></param>
	/// <returns></returns>
	public MarkerSpansProvider GetCodeMarkerForView(IWpfTextView textView)
	{
		if (textView == null)
		{
			return null;
		}

		MarkerSpansProvider provider = null;
		// Null when the view has no provider under this key.
		textView.Properties.TryGetProperty("CS14CodeMarkerPropertyKey", out provider);

		return provider;
	}
}
