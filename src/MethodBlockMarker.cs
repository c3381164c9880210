/*
 * Draws coloured rectangles, called gizmos, behind method blocks on a view's adornment layer.
 * Persistent markers live in m_methodGizmos and timed markers in m_faultyMethodGizmos. Each gizmo
 * holds a tracking span so it follows edits. The public mark and unmark methods resolve a code
 * element, from the caret or from the caller. They then queue the real adding or removing onto the
 * view's dispatcher at Render priority, so the layer is changed on the UI thread after the call
 * returns. UpdateGizmoPosition turns a gizmo's span into viewport coordinates. CleanUpGizmos
 * repositions every gizmo and drops those whose span has shrunk to nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

using System.Windows.Controls;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Projection;

using App.CodeMap;

sealed partial class MethodBlockMarker
{
	public MethodBlockMarker(Microsoft.VisualStudio.Text.Editor.IAdornmentLayer layer, Microsoft.VisualStudio.Text.Editor.IWpfTextView view)
	{
        try
        {
		    // On null input all fields stay null. MarkCaretMethod and UnmarkCaretMethod check
		    // m_view and m_layer and then return without doing anything.
		    if (view == null || layer == null)
            {
                DebugLog.LogMessage("MethodBlockMarker constructor - textView or layer is null");
			    return;
            }

            // This tracker is what FindNodeAtCaret is called on to find the method at the caret.
            gettingTextViewSnapshot = ViewCacheAccessor.GetViewCache(view); 

            m_view = view;
		    m_layer = layer;

		    m_methodGizmos = new List<GizmoControl>();
        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }
    
    /// <summary>
    /// These are the eight colours UnmarkAllColors walks through. HighlightColor.None is not among
    /// them.
    /// </summary>
    private List<SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor> highlightColors 
        = new List<SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor>()
        {
            SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Yellow,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Green,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Cyan,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Magenta,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Red,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Blue,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Purple,
		    SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Gray
        };

	/// <summary>
	/// Persistent markers. FindGizmo searches them by span, and CleanUpGizmos repositions or
	/// removes them.
	/// </summary>
	private List<GizmoControl> m_methodGizmos; 
	private IAdornmentLayer m_layer;
	private IWpfTextView m_view;
	private BufferMethodTracker gettingTextViewSnapshot;

    /// <summary>
    /// Timed markers. MarkMethodTimed skips a span that one of these already covers, and
    /// OnDispatcherTimerTick2 and CleanUpGizmos remove them.
    /// </summary>
    private List<GizmoControl> m_faultyMethodGizmos = new List<GizmoControl>();

	public void MarkCaretMethod( SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor color)
	{
		try
		{
			if (m_view == null || m_layer == null)
				return;

			// If the caret is not inside a method, the user gets a message box instead of a
			// marker.
			CodeModelElement ce = gettingTextViewSnapshot.FindNodeAtCaret(m_view);

			if (ce != null)
				MarkMethod(ce,color);
			else
				MessageBox.Show("Could not detect method. Position edit caret inside a method and try again.",
					"Method Block Marker",MessageBoxButton.OK,MessageBoxImage.Exclamation);
	   }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

	public void MarkMethod(CodeModelElement ce, SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor color)
	{
        try
        {
		    if (ce == null)
            {
                DebugLog.LogMessage("MethodBlockMarker.MarkMethod - ce is null");
			    return;
            }
		    // The marker is added later on the UI thread, so this method returns before the
		    // adornment exists.
		    this.m_view.VisualElement.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			    {
				    this.AddMethodMarker(ce,color);
			    }));
        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

	/// <summary>
	/// Before queueing, it checks whether a timed marker already covers exactly this element's
	/// span. For example, an element spanning 120 to 480 is skipped when a timed gizmo tracks 120
	/// to 480 in the current snapshot. If the span cannot be computed or the comparison throws, the
	/// empty catch lets the marker be added anyway.
	/// </summary>
	public void MarkMethodTimed(CodeModelElement ce )
	{
        try
        {
		    if (ce == null)
            {
                DebugLog.LogMessage("MethodBlockMarker.MarkMethodTimed - ce is null");
			    return;
            }

            try
            {
                Microsoft.VisualStudio.Text.Span? ss = CodeElementSpans.GetCodeElementSpan(ce,this.m_view);
                if (ss != null)
			    {
				    foreach (GizmoControl mg in m_faultyMethodGizmos)
				    {
					    if (mg.GetTrackingSpan().GetSpan(m_view.TextBuffer.CurrentSnapshot).Span == ss)
						    return;
				    }
			    }
            }
            catch { }
			
			this.m_view.VisualElement.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
				// Timed markers are always yellow, whatever colours persistent markers use.
				this.AddTimedMethodMarker(ce, SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.Yellow);
			})); 
        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

    /// <summary>
    /// Builds one gizmo, or returns null if the element has no span, tracking fails or the layer
    /// refuses it. Callers must check for null. EdgeExclusive tracking keeps text typed right at
    /// either boundary outside the block. The gizmo is positioned before it is added, because
    /// viewport-relative adornments are not moved by the editor as the text lays out.
    /// </summary>
    private GizmoControl _CreateGizmo (CodeModelElement ce, SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor color)
    {
        Microsoft.VisualStudio.Text.Span? ss = CodeElementSpans.GetCodeElementSpan(ce,this.m_view);
        if (ss == null)
        {
            DebugLog.LogMessage("MethodBlockMarker._CreateGizmo - ss is null");
            return null;
        }

        ITrackingSpan trackingSpan = m_view.TextBuffer.CurrentSnapshot.CreateTrackingSpan(ss.Value, SpanTrackingMode.EdgeExclusive);
        if (trackingSpan == null)
        {
            DebugLog.LogMessage("MethodBlockMarker._CreateGizmo - trackingSpan is null");
            return null;
        }
        GizmoControl mg = new GizmoControl(ce,trackingSpan,color,
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_OpacityCodeBackground);
        UpdateGizmoPosition(mg);

        try
        {
            this.m_layer.AddAdornment(AdornmentPositioningBehavior.ViewportRelative, null, null, mg, null);
        }
        catch
        {
            DebugLog.LogMessage("MethodBlockMarker._CreateGizmo - exception when adding adornment");
            return null;
        }

        return mg;
    }

	/// <summary>
	/// This is a one-shot handler. It stops the timer and unsubscribes before fading, so a second
	/// tick cannot fade the same gizmo. The gizmo is read from the timer's Tag, and nothing here
	/// removes it from the layer or from a list.
	/// </summary>
	private void OnDispatcherTimerTick (object sender, EventArgs e)
    {
        try
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer == null)
            {
                return;
            }

            timer.Stop();
            timer.Tick -= this.OnDispatcherTimerTick;

            GizmoControl gizmo = timer.Tag as GizmoControl;
            if ( gizmo == null)
            {
                return;
            }

            gizmo.FadeOut();
            return;
        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

	public void UnmarkCaretMethod()
	{
        try
        {
            if (m_view == null || m_layer == null)
            {
                return;
            }

            // Unlike MarkCaretMethod, a null element here only reaches UnmarkMethod's log message,
            // and no message box is shown.
            CodeModelElement ce = gettingTextViewSnapshot.FindNodeAtCaret(m_view);

            UnmarkMethod(ce);
        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

    public void UnmarkMethod (CodeModelElement ce)
	{
		if (ce == null)
        {
            DebugLog.LogMessage("MethodBlockMarker.UnmarkMethod - ce is null");
			return;
        }
		this.m_view.VisualElement.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
				// Passes true as the second argument, where UnmarkMethodDeferred passes false.
				this.RemoveMethodMarker(ce,true);
			}));
	}

	public void UnmarkColor(SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor color)
	{
		// Every removal for this colour happens later on the dispatcher, not during this call.
		this.m_view.VisualElement.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
                RemoveColorMarkers(color);
			}));
	}

    public void UnmarkAllColors()
    {
        // Queues one dispatcher item per colour, eight in all, and returns before any of them
        // runs.
        foreach (var color in highlightColors)
        {
            UnmarkColor(color);
        }
    }

	public void UnmarkMethodColor(CodeModelElement ce, SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor color)
	{
		if (ce == null)
        {
            DebugLog.LogMessage("MethodBlockMarker.UnmarkMethod - ce is null");
			return;
        }
		// Passes false together with a specific colour, so only that colour's marker on this
		// element is the target.
		this.m_view.VisualElement.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
				this.RemoveMethodMarker(ce,false,color);
			})); 
	}

	public void UnmarkMethodDeferred(CodeModelElement ce)
	{
		if (ce == null)
        {
            DebugLog.LogMessage("MethodBlockMarker.UnmarkMethod - ce is null");
			return;
        }
		this.m_view.VisualElement.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
				this.RemoveMethodMarker(ce, false);
			})); 
	}


	/// <summary>
	/// Finds the first persistent gizmo whose current span equals the element's span.
	/// HighlightColor.None matches any colour, and any other colour must match exactly. For
	/// example, with a yellow then a green gizmo on the same span, asking for Green skips the
	/// yellow one, while None returns the yellow one. Gizmos whose span cannot be read are skipped.
	/// </summary>
	private GizmoControl FindGizmo(CodeModelElement ce, SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor color)
	{
		Microsoft.VisualStudio.Text.Span? ss = CodeElementSpans.GetCodeElementSpan(ce,this.m_view);
		if (ss == null)
			return null;

		foreach (GizmoControl mg in m_methodGizmos)
		{
			Microsoft.VisualStudio.Text.Span? ss2 = null;
			try
			{
				ss2 = mg.GetTrackingSpan().GetSpan(m_view.TextBuffer.CurrentSnapshot).Span;
			}
			catch 
			{
			}

			if (ss2 != null && ss2.Value == ss.Value)
			{
				if (color != SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor.None && mg.GetHighlightColor() != color)
				{
					continue; 
				}
				return mg;
			}
		}
		return null;
	}

    /// <summary>
    /// The sender is expected to be the gizmo itself, not a timer. The gizmo is taken off both the
    /// timed list and the layer.
    /// </summary>
    private void OnDispatcherTimerTick2(Object sender, EventArgs e)
    {
        try
        {
            GizmoControl mg = sender as GizmoControl;

            if (mg == null)
            {
                return;
            }

            m_faultyMethodGizmos.Remove(mg);
            m_layer.RemoveAdornment(mg);
            return;
        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

    /// <summary>
    /// Sizes the gizmo to the part of its block that can be seen. It starts from the viewport's top
    /// and bottom and narrows to the lines holding the span's start and end. For example, with a
    /// viewport from 0 to 600, a start line at 150 and an end line at 900, the gizmo gets top 150
    /// and height 450.
    /// </summary>
    private void UpdateGizmoPosition(GizmoControl gizmo)
    {
        if (m_view == null)
            return;

        double top = m_view.ViewportTop;
        double bottom = m_view.ViewportBottom;

        Microsoft.VisualStudio.Text.SnapshotSpan ss = gizmo.GetTrackingSpan().GetSpan(m_view.TextBuffer.CurrentSnapshot);

        // An empty span means the block's text is gone, so the adornment is removed. The gizmo
        // stays in whichever list holds it until CleanUpGizmos drops it.
        if (ss.IsEmpty)
        {
            m_layer.RemoveAdornment(gizmo);
            return;
        }

        SnapshotPoint tmp1 = m_view.TextViewLines.FirstVisibleLine.Start;
        SnapshotPoint tmp2 = m_view.TextViewLines.LastVisibleLine.End;
        // Compares buffer positions against the first and last formatted lines, so a block
        // entirely off screen is hidden without measuring lines.
        bool aboveViewport = tmp1.Position > ss.End;
        bool belowViewport = tmp2.Position < ss.Start;

        IBufferGraph bufferGraph = m_view.BufferGraph;
        ITextBuffer mainBuffer = null;

        if (m_view.TextViewModel != null)
        {
            mainBuffer = m_view.TextViewModel.VisualBuffer;
        }

        bool notVisible = false;
        if (bufferGraph != null && mainBuffer != null)
        {
            // The block counts as not visible only when neither its start nor its end can be
            // mapped up into the view's visual buffer.
            SnapshotPoint? sp = bufferGraph.MapUpToBuffer(ss.Start,
                PointTrackingMode.Positive,
                PositionAffinity.Successor,
                mainBuffer);

            if (sp == null)
            {
                sp = bufferGraph.MapUpToBuffer(ss.End,
                PointTrackingMode.Positive,
                PositionAffinity.Successor,
                mainBuffer);

                notVisible = sp == null;
            }
            else
            {
                notVisible = false;
            }

        }

        if (aboveViewport || belowViewport || notVisible)
        {
            gizmo.Visibility = Visibility.Hidden;
            return;
        }

		ITextViewLine line = null;
		ITextViewLine line2 = null;
		try
		{
            line = m_view.TextViewLines.GetTextViewLineContainingBufferPosition(ss.Start);

			// The top is narrowed only when the start line lies below the viewport top, so a block
			// that begins above the screen is clipped at the viewport edge.
			if (line != null && line.Top > m_view.ViewportTop)
				top = line.Top;
		}
		catch { }
		
		try
		{
            line2 = m_view.TextViewLines.GetTextViewLineContainingBufferPosition(ss.End);

			// Likewise, the bottom is narrowed only when the end line lies above the viewport
			// bottom.
			if (line2 != null && line2.Bottom < m_view.ViewportBottom)
				bottom = line2.Bottom;
		}
		catch { }

		try
		{
			Canvas.SetTop(gizmo, top);
			gizmo.Height = bottom - top;
		}
		catch { }
		
		try
		{
			// The gizmo spans the full viewport width from its left edge, so horizontal scrolling
			// never cuts it off.
			Canvas.SetLeft(gizmo, m_view.ViewportLeft);
			gizmo.Width = m_view.ViewportWidth;
		}
		catch { }	
			
		gizmo.Visibility = Visibility.Visible;
    }
	
	/// <summary>
	/// Repositions every gizmo and drops those whose tracking span is empty or cannot be read.
	/// Removal waits until after each loop, because changing a list while iterating over it with
	/// foreach throws.
	/// </summary>
	public void CleanUpGizmos()
	{
		try
		{
            List<GizmoControl> toRemove = new List<GizmoControl>();

			foreach (GizmoControl mg in m_methodGizmos)
			{
				Microsoft.VisualStudio.Text.SnapshotSpan? ss = null;
				try
				{
					ss = mg.GetTrackingSpan().GetSpan(this.m_view.TextBuffer.CurrentSnapshot);
				}
				catch {}
				if (ss == null || ss.Value.IsEmpty)
					toRemove.Add(mg);
				else
					UpdateGizmoPosition(mg);
			}

			//remove outside of foreach loop as we enumerate/modify list
			foreach( GizmoControl mg in toRemove)
			{
				m_methodGizmos.Remove(mg);
				this.m_layer.RemoveAdornment(mg);
			}

			toRemove.Clear();

			// Iterates over a copy so the timed list can change during the loop without breaking
			// the enumeration.
			foreach (GizmoControl mg in new List<GizmoControl>(m_faultyMethodGizmos))
			{
				Microsoft.VisualStudio.Text.SnapshotSpan ss = mg.GetTrackingSpan().GetSpan(this.m_view.TextBuffer.CurrentSnapshot);
				if (ss.IsEmpty)
				{
					toRemove.Add(mg);
				}
				else
				{
					try
					{
						UpdateGizmoPosition(mg);
					}
					catch { }
				}
			}

			foreach (GizmoControl mg in toRemove)
			{
				try
				{
					m_faultyMethodGizmos.Remove(mg);
				}
				catch { }
				this.m_layer.RemoveAdornment(mg);
			}
		}
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }

}
