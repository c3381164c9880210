/*
 * Base for an editor adornment layer. It keeps the text view, that view's UI dispatcher, a tagger,
 * the editor operations and an outlining manager, and gives subclasses empty virtual hooks for
 * code-model element and region events, span changes and clearing. The constructor calls Refresh
 * before it looks up the named adornment layer. AttachTagger swaps the tagger, calls Refresh, then
 * asks for a redraw through OnSpanChanged with an empty span.
 */
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text;
using System.Windows.Threading;

internal class AdornmentLayerBase
{
    private IWpfTextView _textView;
    private Dispatcher _dispatcher;

    protected FlagSet viewTagger;
    protected IAdornmentLayer adornmentLayer;
    protected IEditorOperations editorOperations;
    protected IOutliningManager outliningManager;

    #region Constructor

    public AdornmentLayerBase(
        string layerName,
        IWpfTextView textView,
        FlagSet viewTagger,
        IEditorOperations editorOperations,
        IOutliningManager outliningManager)
    {
        this.SetTextView(textView);
        // Layer work is posted to this dispatcher, the one owning the view's visual element, so it
        // runs on that element's thread.
        this.SetDispatcher(textView.VisualElement.Dispatcher);
        this.viewTagger = viewTagger;
        this.editorOperations = editorOperations;
        this.outliningManager = outliningManager;

        // Refresh is virtual and runs here before adornmentLayer is set and before any subclass
        // constructor body, so an override must not use adornmentLayer or fields a subclass
        // constructor sets.
        this.Refresh();
        this.adornmentLayer = this.GetTextView().GetAdornmentLayer(layerName);
    }
    #endregion

    #region Accessors
    protected IWpfTextView GetTextView()
    {
        return _textView;
    }

    private void SetTextView(IWpfTextView textView)
    {
        _textView = textView;
    }

    protected Dispatcher GetDispatcher()
    {
        return _dispatcher;
    }

    private void SetDispatcher(Dispatcher dispatcher)
    {
        _dispatcher = dispatcher;
    }
    #endregion

    #region Event Handlers

    public virtual void AttachTagger(FlagSet viewTagger)
    {
        this.viewTagger = viewTagger;
        this.Refresh();

        // default(SnapshotSpan) is empty; ElementImagesAdornmentLayer reads an empty span as the
        // view's whole formatted span.
        this.OnSpanChanged(default(SnapshotSpan));
    }

    public virtual void Refresh() { }

    public virtual void OnElementAdded(CodeModelElement element) { }

    public virtual void OnElementRenamed(CodeModelElement element, string oldName) { }

    public virtual void OnElementRemoved(CodeModelElement element) { }

    public virtual void OnRegionAdded(TrackedSpanNode region) { }

    public virtual void OnRegionRenamed(TrackedSpanNode region, string oldName) { }

    public virtual void OnRegionRemoved(TrackedSpanNode region) { }

    public virtual void OnElementUpdated(CodeModelElement element) { }

    public virtual void OnRegionUpdated(TrackedSpanNode region) { }

    #endregion

    #region Visual
    public virtual void OnSpanChanged(SnapshotSpan span) { }

    public virtual void ClearAdornments() { }
    #endregion
}
