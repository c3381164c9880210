using System;
using System.Windows;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;

/// <summary>
/// The code map margin of one text view: hosts the code map pane (App.CodeMap.CodeMapMargin) and
/// its controller. The provider keeps it in the view's properties under "CS14CodeMapMargin"; the
/// pane itself is kept under "CS14CodeMapMarginUI" for the mouse processor.
/// </summary>
internal sealed class CodeMapMargin : IWpfTextViewMargin
{
    public const string MarginName = "CS14CodeMapMargin";

    private readonly IWpfTextViewHost textViewHost;
    private readonly App.CodeMap.CodeMapMargin pane;
    private readonly CodeMapController controller;
    private readonly CodeMapSettings settings = new CodeMapSettings();
    private bool isDisposed;

    public CodeMapMargin(IWpfTextViewHost textViewHost, IOutliningManagerService outliningService, ITextSearchService textSearchService, ITextDocumentFactoryService documentFactory, IEditorOperationsFactoryService operationsFactory, CodeMapMarginProviderBase provider)
    {
        this.textViewHost = textViewHost;

        IWpfTextView view = textViewHost.TextView;
        this.settings.LoadSettings(null);
        this.settings.zoomScale = view.ZoomLevel / 100d;
        this.pane = new App.CodeMap.CodeMapMargin(view, this.settings);
        this.settings.LoadSettings(this.pane);
        this.pane.ApplyOptions();
        this.pane.SetFontSize(this.settings.FontSize);
        view.Properties.AddProperty("CS14CodeMapMarginUI", this.pane);

        this.controller = new CodeMapController(view, this.pane, this.settings, provider.GetLanguage(), outliningService, textSearchService, operationsFactory);

        // The stored width is applied once the pane is laid out; a pane left minimized starts at
        // its collapsed width.
        int width = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Minimized ? this.pane.CollapsedWidth() : SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Width;
        this.pane.QueueRender(width, provider.GetLanguage());
    }

    /// <summary>
    /// Shows the pane (restoring it when it was collapsed to its splitter).
    /// </summary>
    public void EnableMargin()
    {
        this.ThrowIfDisposed();
        this.pane.Visibility = Visibility.Visible;
        this.pane.RestoreSplitter();
    }

    /// <summary>
    /// Gives the keyboard focus to the tree the pane shows.
    /// </summary>
    public void FocusPresenter()
    {
        this.ThrowIfDisposed();
        this.pane.ActiveTree().Focus();
    }

    #region IWpfTextViewMargin

    public FrameworkElement VisualElement
    {
        get
        {
            this.ThrowIfDisposed();
            return this.pane;
        }
    }

    public double MarginSize
    {
        get
        {
            this.ThrowIfDisposed();
            return this.pane.ActualWidth;
        }
    }

    public bool Enabled
    {
        get
        {
            this.ThrowIfDisposed();
            return true;
        }
    }

    public ITextViewMargin GetTextViewMargin(string marginName)
    {
        return string.Equals(marginName, MarginName, StringComparison.OrdinalIgnoreCase) ? this : null;
    }

    public void Dispose()
    {
        if (!this.isDisposed)
        {
            this.isDisposed = true;
            this.textViewHost.TextView.Properties.RemoveProperty("CS14CodeMapMarginUI");
            GC.SuppressFinalize(this);
        }
    }

    #endregion

    private void ThrowIfDisposed()
    {
        if (this.isDisposed)
        {
            throw new ObjectDisposedException(MarginName);
        }
    }
}
