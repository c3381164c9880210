/*
 * Ties a method block marker to one text view. Every layout change asks the marker to clean up its
 * gizmos. When the view closes, the sink detaches both of its view handlers and then notifies its
 * own Closed listeners. A null view is logged and leaves the sink inert, and constructor failures
 * are logged instead of thrown.
 */
using Microsoft.VisualStudio.Text.Editor;
using System;

internal sealed class TextViewEventSink
{
	private IWpfTextView textView;

	private EventHandler closed;

	private MethodBlockMarker methodBlockMarker;

	public TextViewEventSink(IWpfTextView view)
	{
		try
		{
			if (view == null)
			{
				DebugLog.LogMessage("TextViewSink constructor - textView is null");
				return;
			}
			textView = view;
			// The marker is fetched before Subscribe, so the first layout event already finds it
			// assigned by the constructor.
			methodBlockMarker = MethodBlockMarkerAccessor.GetMethodBlockMarker(view);
			Subscribe();
		}
		catch (Exception e)
		{
			DebugLog.LogException(e);
		}
	}

	/// <summary>
	/// The loop retries until no concurrent add or remove slipped in between the read and the swap.
	/// </summary>
	public void AddClosedListener(EventHandler eventHandler)
	{
		EventHandler eventHandler2 = closed;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler2;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler3, eventHandler);
			eventHandler2 = System.Threading.Interlocked.CompareExchange(ref closed, value, eventHandler3);
		}
		while ((object)eventHandler2 != eventHandler3);
	}

	public void RemoveClosedListener(EventHandler eventHandler)
	{
		EventHandler eventHandler2 = closed;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler2;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler3, eventHandler);
			eventHandler2 = System.Threading.Interlocked.CompareExchange(ref closed, value, eventHandler3);
		}
		while ((object)eventHandler2 != eventHandler3);
	}

	private void Subscribe()
	{
		textView.Closed += OnViewClosed;
		textView.LayoutChanged += OnLayoutChanged;
	}

	private void Unsubscribe()
	{
		textView.Closed -= OnViewClosed;
		textView.LayoutChanged -= OnLayoutChanged;
	}

	private void OnViewClosed(object sender, EventArgs e)
	{
		try
		{
			// Unsubscribing first releases the view's hold on this sink even if a Closed listener
			// throws afterwards.
			Unsubscribe();
			if (closed != null)
			{
				closed(this, new EventArgs());
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	private void OnLayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
	{
		try
		{
			methodBlockMarker.CleanUpGizmos();
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}
}
