using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Attaches the copy/paste popup to document views once they get focus
/// </summary>
[Export(typeof(IWpfTextViewCreationListener))]
[ContentType("text")]
[TextViewRole("DOCUMENT")]
internal sealed class SuperCopyPasteListener : IWpfTextViewCreationListener
{
  #region Fields

  /// <summary>
  /// The adornment layer of the copy/paste popup.
  /// </summary>
  [Name("CS14SuperCopyPasteAdornmentLayer")]
  [Export(typeof(AdornmentLayerDefinition))]
  [Order(After = "Caret")]
  public AdornmentLayerDefinition AdornmentLayer;

  /// <summary>
  /// Views already given a popup, so focus events after the first do nothing.
  /// </summary>
  private List<object> initializedViews;
  private IEditorOperationsFactoryService editorOperationsFactory;
  private IVsEditorAdaptersFactoryService editorAdaptersFactory;
  private CopyPastePopupManager popupManager;

  #endregion Fields

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the SuperCopyPasteListener class.
  /// </summary>
  public SuperCopyPasteListener()
  {
    try
    {
      this.initializedViews = new List<object>();
      this.popupManager = new CopyPastePopupManager();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  #endregion Constructors

  #region Properties

  /// <summary>
  /// Gets or sets the editor operations factory.
  /// </summary>
  [Import]
  internal IEditorOperationsFactoryService EditorOperationsFactory
  {
    get
    {
      return this.editorOperationsFactory;
    }
    set
    {
      this.editorOperationsFactory = value;
    }
  }

  /// <summary>
  /// Gets or sets the editor adapters factory.
  /// </summary>
  [Import(typeof(IVsEditorAdaptersFactoryService))]
  internal IVsEditorAdaptersFactoryService EditorAdaptersFactory
  {
    get
    {
      return this.editorAdaptersFactory;
    }
    set
    {
      this.editorAdaptersFactory = value;
    }
  }

  #endregion Properties

  #region Methods

  /// <summary>
  /// Called when a text view is created.
  /// </summary>
  /// <param name="textView">The text view.</param>
  void IWpfTextViewCreationListener.TextViewCreated(IWpfTextView textView)
  {
    textView.Closed += this.OnViewClosed;
    // A view that already has focus is set up at once; otherwise setup waits for its first focus.
    if (textView.HasAggregateFocus)
    {
      this.OnGotAggregateFocus(textView, null);
      return;
    }
    // The handler stays attached after the first focus; the list check makes later calls return
    // early.
    textView.GotAggregateFocus += new EventHandler(this.OnGotAggregateFocus);
  }

  /// <summary>
  /// Creates the popup for a view the first time it gets focus.
  /// </summary>
  /// <param name="sender">The text view.</param>
  /// <param name="e">The event data.</param>
  private void OnGotAggregateFocus(object sender, EventArgs e)
  {
    if (this.initializedViews.Contains(sender))
    {
      return;
    }
    // The view is recorded before creating the popup, so a failed creation is not retried on the
    // next focus.
    this.initializedViews.Add(sender);
    try
    {
      IWpfTextView view = sender as IWpfTextView;
      // Both factories come from MEF imports and must be set before any view gets focus.
      this.popupManager.CreatePopup(view, this.EditorOperationsFactory.GetEditorOperations(view), this.EditorAdaptersFactory);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// Forgets a view and unhooks its handlers when it closes.
  /// </summary>
  /// <param name="sender">The text view.</param>
  /// <param name="e">The event data.</param>
  private void OnViewClosed(object sender, EventArgs e)
  {
    IWpfTextView view = sender as IWpfTextView;
    if (view != null)
    {
      view.Closed -= this.OnViewClosed;
      view.GotAggregateFocus -= new EventHandler(this.OnGotAggregateFocus);
    }
    this.initializedViews.Remove(sender);
  }

  #endregion Methods
}
