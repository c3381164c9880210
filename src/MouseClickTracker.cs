/*
 * Watches mouse input on an editor element and reports clicks to two handler lists: one raised on
 * left button up and one raised on right button down. Each of those button events stores the
 * pointer position relative to the element, which callers can read back or overwrite. Mouse moves
 * record when the pointer last changed position, so MovedRecently can tell whether it moved within
 * the last half second. Handlers are added and removed with lock-free compare-and-swap loops and
 * raised from a single read of the list.
 */
using Microsoft.VisualStudio.Text.Editor;
using System;
using System.Windows;
using System.Windows.Input;

internal sealed class MouseClickTracker : MouseProcessorBase
{
	/// <summary>
	/// Starts null; left down, left up and right down each overwrite it with the pointer position
	/// relative to element.
	/// </summary>
	private Point? mouseDownPosition;

	private FrameworkElement element;

	private EventHandler rightClicked;

	private EventHandler leftClicked;

	private Point? lastMousePosition;

	/// <summary>
	/// Initialised at construction, so MovedRecently reports true for the first 500 ms even if no
	/// move has happened.
	/// </summary>
	private DateTime lastMoveTime = DateTime.Now;

	private MouseClickTracker(FrameworkElement frameworkElement)
	{
		element = frameworkElement;
		SetMouseDownPosition((Point?)null);
	}

	public Point? GetMouseDownPosition()
	{
		return mouseDownPosition;
	}

	public void SetMouseDownPosition(Point? point)
	{
		mouseDownPosition = point;
	}

	/// <summary>
	/// The loop retries until no other thread replaced the list between the read and the swap, so
	/// concurrent adds are not lost.
	/// </summary>
	public void AddRightClicked(EventHandler eventHandler)
	{
		EventHandler eventHandler2 = rightClicked;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler2;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler3, eventHandler);
			eventHandler2 = System.Threading.Interlocked.CompareExchange(ref rightClicked, value, eventHandler3);
		}
		while ((object)eventHandler2 != eventHandler3);
	}

	public void RemoveRightClicked(EventHandler eventHandler)
	{
		EventHandler eventHandler2 = rightClicked;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler2;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler3, eventHandler);
			eventHandler2 = System.Threading.Interlocked.CompareExchange(ref rightClicked, value, eventHandler3);
		}
		while ((object)eventHandler2 != eventHandler3);
	}

	private void RaiseRightClicked()
	{
		// Reading the field once into a local keeps a concurrent removal from producing a null
		// between the check and the call.
		EventHandler eventHandler = rightClicked;
		if (eventHandler != null)
		{
			eventHandler(this, new EventArgs());
		}
	}

	public void AddLeftClicked(EventHandler eventHandler)
	{
		EventHandler eventHandler2 = leftClicked;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler2;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler3, eventHandler);
			eventHandler2 = System.Threading.Interlocked.CompareExchange(ref leftClicked, value, eventHandler3);
		}
		while ((object)eventHandler2 != eventHandler3);
	}

	public void RemoveLeftClicked(EventHandler eventHandler)
	{
		EventHandler eventHandler2 = leftClicked;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler2;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler3, eventHandler);
			eventHandler2 = System.Threading.Interlocked.CompareExchange(ref leftClicked, value, eventHandler3);
		}
		while ((object)eventHandler2 != eventHandler3);
	}

	private void RaiseLeftClicked()
	{
		EventHandler eventHandler = leftClicked;
		if (eventHandler != null)
		{
			eventHandler(this, new EventArgs());
		}
	}

	public static MouseClickTracker Create(FrameworkElement frameworkElement)
	{
		return new MouseClickTracker(frameworkElement);
	}

	public override void PostprocessMouseMove(MouseEventArgs e)
	{
		// The first move only records the position and leaves lastMoveTime alone. Later moves
		// update the time only when X or Y actually differs.
		if (lastMousePosition.HasValue)
		{
			Point position = e.GetPosition(element);
			if (position.X != lastMousePosition.Value.X || position.Y != lastMousePosition.Value.Y)
			{
				lastMousePosition = position;
				lastMoveTime = DateTime.Now;
			}
		}
		else
		{
			lastMousePosition = e.GetPosition(element);
		}
		base.PostprocessMouseMove(e);
	}

	public bool MovedRecently()
	{
		// Example: a move 300 ms ago gives 300 < 500, so true; a move 600 ms ago gives false.
		TimeSpan timeSpan = new TimeSpan(DateTime.Now.Ticks - lastMoveTime.Ticks);
		return timeSpan.TotalMilliseconds < 500.0;
	}

	public override void PostprocessMouseLeftButtonDown(MouseButtonEventArgs e)
	{
		try
		{
			SetMouseDownPosition(e.GetPosition(element));
		}
		catch
		{
		}
		base.PostprocessMouseLeftButtonDown(e);
	}

	public override void PostprocessMouseLeftButtonUp(MouseButtonEventArgs e)
	{
		try
		{
			SetMouseDownPosition(e.GetPosition(element));
		}
		catch
		{
		}
		// Left clicks are raised on button up. If GetPosition fails, the previous position is kept
		// but the event is still raised.
		RaiseLeftClicked();
		base.PostprocessMouseLeftButtonUp(e);
	}

	public override void PostprocessMouseRightButtonDown(MouseButtonEventArgs e)
	{
		try
		{
			SetMouseDownPosition(e.GetPosition(element));
		}
		catch
		{
		}
		// Right clicks are raised on button down, unlike left clicks.
		RaiseRightClicked();
		base.PostprocessMouseRightButtonDown(e);
	}
}
