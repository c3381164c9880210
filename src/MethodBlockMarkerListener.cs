/*
 * Attaches one sink from a ViewSinkRegistry to each document text view, the first time the view is
 * visible or gains focus. The exported field declares an adornment layer, ordered before the
 * selection highlight layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;

#region MethodBlockMarker TextView Creation Listener
[Export(typeof(IWpfTextViewCreationListener))]
[ContentType("text")]
[TextViewRole(PredefinedTextViewRoles.Document)]
internal sealed class MethodBlockMarkerListener : IWpfTextViewCreationListener
{
    [Export(typeof(AdornmentLayerDefinition))]
    [Name("CS14MethodBlockHighlightAdornmentLayer")]
    [Order(Before = "SelectionAndProvisionHighlight")]
    public AdornmentLayerDefinition AdornmentLayer;
    
    List<object>       m_handledViews;
    ViewSinkRegistry   m_sinkRegistry;

    public MethodBlockMarkerListener()
    {
        try
        {
            m_handledViews = new  List<object>();
            m_sinkRegistry = new ViewSinkRegistry();
        }
        catch {}

        // If construction threw, the null registry is logged here, and again for each view it
        // handles.
        if (m_sinkRegistry == null)
            DebugLog.LogMessage("MethodBlockMarker.TextViewCreationListener constructor - sinkManager is null");
    }

    void IWpfTextViewCreationListener.TextViewCreated(IWpfTextView textView)
    {
        // A view that is already visible is handled at once; any other view waits for its first
        // focus.
        if (textView.VisualElement.IsVisible)
            _textView_GotAggregateFocus(textView, null);
        else
            textView.GotAggregateFocus += _textView_GotAggregateFocus;
    }

    /// <summary>
    /// The list ensures each view gets only one sink; the focus handler is detached once the view is
    /// handled, and the view leaves the list when it closes.
    /// </summary>
    void _textView_GotAggregateFocus(object sender, EventArgs e)
    {
        // Repeated focus events for the same view are ignored.
        if (m_handledViews.Contains(sender))           
            return;

        m_handledViews.Add(sender);

        IWpfTextView view = sender as IWpfTextView;
        if (view != null)
        {
            view.GotAggregateFocus -= _textView_GotAggregateFocus;
            // Removing the view when it closes keeps the list from holding on to closed views.
            view.Closed += (s, args) => m_handledViews.Remove(view);
        }

        try
        {
            // If sender is not an IWpfTextView, null is passed to the registry.
            if (m_sinkRegistry != null)
                m_sinkRegistry.AddSink( sender as IWpfTextView );
            else
                DebugLog.LogMessage("MethodBlockMarker.TextViewCreationListener._textView_GotAggregateFocus - sinkManager is null");
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
#endregion
