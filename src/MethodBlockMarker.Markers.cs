using System;
using System.Collections.Generic;
using System.Windows.Threading;

using App.CodeMap;

using HighlightColor = SyvoRix.CodeSMART.Features.MethodBlockMarker.UI.HighlightColor;

/// <summary>
/// Adding and removing the method gizmos; all of these run on the view's dispatcher.
/// </summary>
sealed partial class MethodBlockMarker
{
	/// <summary>
	/// How long a timed mark stays before it fades out.
	/// </summary>
	private static readonly TimeSpan TimedMarkerDuration = TimeSpan.FromMilliseconds(1500);

	/// <summary>
	/// Marks the element with the colour unless it already carries a mark of that colour. Marks of
	/// other colours stay, so a history mark and a colour mark can cover the same method.
	/// </summary>
	private void AddMethodMarker(CodeModelElement ce, HighlightColor color)
	{
		try
		{
			if (m_view == null || m_layer == null)
				return;

			if (FindGizmo(ce, color) != null)
				return;

			GizmoControl gizmo = _CreateGizmo(ce, color);
			if (gizmo != null)
				m_methodGizmos.Add(gizmo);
		}
		catch (System.Exception exc)
		{
			DebugLog.LogException(exc);
		}
	}

	/// <summary>
	/// Marks the element for a short while: a one-shot timer fades the gizmo out, and the end of the
	/// fade removes it.
	/// </summary>
	private void AddTimedMethodMarker(CodeModelElement ce, HighlightColor color)
	{
		try
		{
			if (m_view == null || m_layer == null)
				return;

			GizmoControl gizmo = _CreateGizmo(ce, color);
			if (gizmo == null)
				return;

			m_faultyMethodGizmos.Add(gizmo);
			gizmo.AddCompleted(new EventHandler(OnDispatcherTimerTick2));

			DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Render, m_view.VisualElement.Dispatcher);
			timer.Interval = TimedMarkerDuration;
			timer.Tag = gizmo;
			timer.Tick += OnDispatcherTimerTick;
			timer.Start();
		}
		catch (System.Exception exc)
		{
			DebugLog.LogException(exc);
		}
	}

	/// <summary>
	/// Removes the element's marks of the colour (None: of every colour). Immediately takes them off
	/// the layer; otherwise each fades out first and leaves the layer when the fade ends.
	/// </summary>
	private void RemoveMethodMarker(CodeModelElement ce, bool immediately, HighlightColor color = HighlightColor.None)
	{
		try
		{
			if (m_view == null || m_layer == null)
				return;

			GizmoControl gizmo;
			while ((gizmo = FindGizmo(ce, color)) != null)
			{
				m_methodGizmos.Remove(gizmo);
				if (immediately)
				{
					m_layer.RemoveAdornment(gizmo);
				}
				else
				{
					// Kept in the timed list while it fades, so layout passes still place it.
					m_faultyMethodGizmos.Add(gizmo);
					gizmo.AddCompleted(new EventHandler(OnDispatcherTimerTick2));
					gizmo.FadeOut();
				}
			}
		}
		catch (System.Exception exc)
		{
			DebugLog.LogException(exc);
		}
	}

	/// <summary>
	/// Takes every mark of the colour off the layer at once.
	/// </summary>
	private void RemoveColorMarkers(HighlightColor color)
	{
		try
		{
			if (m_view == null || m_layer == null)
				return;

			List<GizmoControl> toRemove = m_methodGizmos.FindAll(mg => mg.GetHighlightColor() == color);
			foreach (GizmoControl mg in toRemove)
			{
				m_methodGizmos.Remove(mg);
				m_layer.RemoveAdornment(mg);
			}
		}
		catch (System.Exception exc)
		{
			DebugLog.LogException(exc);
		}
	}
}
