/*
 * Collects the edits made to a view's text buffer and, after a short quiet period, tells that
 * buffer's method tracker whether the collected edits changed the line count. BufferChanged
 * appends each edit's changes to a pending list under m_lock and restarts a one-shot timer, so
 * every new edit pushes the deadline back. When the timer fires, OnTimeout starts a new thread
 * running ProcessChanges, which drains the pending list under the same lock and passes the result
 * to SetActive. Closing the view notifies the registered listeners and then releases the view's
 * parser.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
#pragma warning disable 1591

/// <summary>
/// Watches the text changes of a view and passes them on to the method tracker after a short delay
/// </summary>
internal sealed class CodeChangeMonitor : IDisposable
{
    #region Private Members

    private EventHandler m_listeners;
    private List<CodeElementKind> m_methodKinds;
    private IWpfTextView m_view;
    private BufferMethodTracker m_tracker;
    /// <summary>
    /// Created with an Infinite due time and period, so it stays idle until BufferChanged arms it,
    /// and each arming fires at most once.
    /// </summary>
    private System.Threading.Timer m_timerTimeout;
    private List<ITextChange> m_pendingChanges;
    private bool m_disposed;
    /// <summary>
    /// Guards m_pendingChanges, which the editor thread fills in BufferChanged and a worker thread
    /// drains in ProcessChanges.
    /// </summary>
    private object m_lock = new object();

    #endregion

    public CodeChangeMonitor(IWpfTextView view)
    {
        try
        {
            this.m_view = view;
            m_methodKinds = new List<CodeElementKind>(new CodeElementKind[] { CodeElementKind.Function, CodeElementKind.Constructor, CodeElementKind.Destructor, CodeElementKind.Property, CodeElementKind.Operator });
            m_tracker = ViewCacheAccessor.GetViewCache(view);
            m_tracker.SetParserFlag(false);
            m_timerTimeout = new System.Threading.Timer(this.OnTimeout, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            m_pendingChanges = new List<ITextChange>();
            view.TextBuffer.Changed += this.BufferChanged;
            view.Closed += this.ViewClosed;
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    public void AddListener(EventHandler e)
    {
        m_listeners += e;
    }

    public void RemoveListener(EventHandler e)
    {
        m_listeners -= e;
    }

    private void ViewClosed(Object sender, EventArgs e)
    {
        IWpfTextView view = sender as IWpfTextView;
        if (view != null)
        {
            try
            {
                // Listener exceptions are swallowed so that releasing the parser below still runs.
                if (m_listeners != null)
                    m_listeners.Invoke(this, new EventArgs());
            }
            catch { }

            try
            {
                ParserRegistry.ReleaseParser(view);
            }
            catch { }
        }
    }

    private void BufferChanged(object sender, TextContentChangedEventArgs e)
    {
        try
        {
            List<ITextChange> changes;
            lock (m_lock)
            {
                m_pendingChanges.AddRange(e.Changes);
                // A copy is taken inside the lock so HasLineCountChange can scan it after the lock
                // is released while a worker may be clearing the shared list.
                changes = new List<ITextChange>(m_pendingChanges);
            }
            // Typing within one line (LineCountDelta 0 everywhere) waits 500 ms, but a single
            // Enter anywhere in the pending batch shortens the wait to 50 ms.
            m_timerTimeout.Change(HasLineCountChange(changes) ? 50 : 500, System.Threading.Timeout.Infinite);
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    private bool HasLineCountChange(List<ITextChange> changes)
    {
        foreach (ITextChange change in changes)
            if (change.LineCountDelta != 0)
                return true;
        return false;
    }

    private void OnTimeout(object state)
    {
        try
        {
            // Each timeout runs the tracker update on its own new thread rather than on the
            // timer's callback thread.
            System.Threading.Thread worker = new System.Threading.Thread(this.ProcessChanges);
            worker.Start();
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    /// <summary>
    /// m_disposed makes repeated calls do nothing, and the timer is disposed only when disposing is
    /// true.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        if (!m_disposed)
        {
            if (disposing && m_timerTimeout != null)
                m_timerTimeout.Dispose();
            m_disposed = true;
        }
    }

    public void Dispose()
    {
        DisposeCore(true);
    }

    private void ProcessChanges()
    {
        if (m_pendingChanges.Count > 0)
        {
            lock (m_lock)
            {
                try
                {
                    // Copying and clearing happen in one locked step, so changes that arrive
                    // afterwards fall into the next batch.
                    List<ITextChange> changes = new List<ITextChange>(m_pendingChanges);
                    m_pendingChanges.Clear();
                    m_tracker.SetActive(HasLineCountChange(changes));
                }
                catch (Exception ex) { DebugLog.LogException(ex); }
            }
        }
    }
}
