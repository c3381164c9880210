using Microsoft.VisualStudio.Text;

using System;
using System.Collections.Generic;
using System.Windows.Threading;

using System.Threading;

/// <summary>
/// The thread bodies and the timer start of the manager: layout and parse results reach the
/// layers off the UI thread, and the layers queue their own drawing on the view's dispatcher.
/// </summary>
internal sealed partial class ClassificationTextViewManager
{
    #region Private Member functions
    /// <summary>
    /// Hands every element and region the tracker holds to each layer as an update, so the layers
    /// know them before any add, remove or rename event arrives; they are drawn on the next span
    /// change. An element the parse left untracked is tracked here, on first use, as the tracker's
    /// own position lookups do.
    /// </summary>
    private void RegisterAllElements()
    {
        List<CodeModelElement> elements = m_methodTracker.GetAllNodes();
        ITextSnapshot snapshot = m_methodTracker.GetTextBuffer().CurrentSnapshot;
        foreach (CodeModelElement element in elements)
        {
            if (element.GetElementTrackingSpan() == null)
                element.CreateTrackingSpans(snapshot);
        }
        List<TrackedSpanNode> regions = new List<TrackedSpanNode>();
        CollectRegions(m_methodTracker.GetMarkers(), regions);

        foreach (AdornmentLayerBase layer in _layers)
        {
            foreach (CodeModelElement element in elements)
                layer.OnElementUpdated(element);
            foreach (TrackedSpanNode region in regions)
                layer.OnRegionUpdated(region);
        }
    }

    private static void CollectRegions(List<TrackedSpanNode> nodes, List<TrackedSpanNode> regions)
    {
        foreach (TrackedSpanNode region in nodes.ToArray())
        {
            regions.Add(region);
            CollectRegions(region.GetChildren(), regions);
        }
    }

    /// <summary>
    /// Tells every layer that the view's visible area must be drawn again; the empty span stands
    /// for the lines formatted now.
    /// </summary>
    private void RefreshLayers()
    {
        foreach (AdornmentLayerBase layer in _layers)
            layer.OnSpanChanged(default(SnapshotSpan));
    }
    #endregion

    #region Worker types
    private sealed partial class LayoutChangeWorker
    {
        /// <summary>
        /// Hands the stretch from the first to the last reformatted span to each layer.
        /// </summary>
        internal void Run()
        {
            RunGuarded(thread, () =>
            {
                NormalizedSnapshotSpanCollection spans = context.layoutArgs.NewOrReformattedSpans;
                SnapshotSpan changed = new SnapshotSpan(spans[0].Start, spans[spans.Count - 1].End);
                foreach (AdornmentLayerBase layer in context.owner._layers)
                    layer.OnSpanChanged(changed);
            });
        }
    }

    private sealed partial class ScheduleContext
    {
        /// <summary>
        /// Runs on the UI thread: (re)starts the one reset timer with this interval, so a burst of
        /// requests ends in a single refresh after the last one.
        /// </summary>
        internal void StartTimer()
        {
            try
            {
                if (owner.m_resetTimer == null)
                {
                    owner.m_resetTimer = new DispatcherTimer(DispatcherPriority.Render, owner._dispatcher);
                    owner.m_resetTimer.Tick += new EventHandler(owner.OnResetTimerTick);
                }
                owner.m_resetTimer.Stop();
                owner.m_resetTimer.Interval = TimeSpan.FromMilliseconds(interval);
                owner.m_resetTimer.Start();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
    }

    private sealed partial class RefreshTimerWorker
    {
        internal void Run()
        {
            RunGuarded(thread, owner.RefreshLayers);
        }
    }

    private sealed partial class RefreshWorker
    {
        /// <summary>
        /// First parse with nodes: the layers learn every element and region, then a refresh is
        /// scheduled to draw them.
        /// </summary>
        internal void Run()
        {
            RunGuarded(thread, () =>
            {
                owner.RegisterAllElements();
                owner.TimerTick(25);
            });
        }
    }

    private sealed partial class ResultsPairWorker
    {
        internal void Run()
        {
            RunGuarded(thread, () =>
            {
                foreach (AdornmentLayerBase layer in context.owner._layers)
                {
                    // Each layer gets all region removals, then additions, then renames, as the
                    // element changes are handed on.
                    foreach (TrackedSpanNode region in context.args.tags.References)
                        layer.OnRegionRemoved(region);
                    foreach (TrackedSpanNode region in context.args.tags.Symbols)
                        layer.OnRegionAdded(region);
                    foreach (Tuple<TrackedSpanNode, string> renamed in context.args.tags.Labeled)
                        layer.OnRegionRenamed(renamed.Item1, renamed.Item2);
                }
            });
        }
    }
    #endregion
}
