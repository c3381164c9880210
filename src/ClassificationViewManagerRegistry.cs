/*
 * Keeps a list of per-view managers created for WPF text views and forwards settings changes to
 * all of them. AddSink builds a manager from the editor services and flag set and registers a
 * listener on it. When that listener fires, the sender is dropped from the list, and NotifyAll
 * pushes a new flag set to whatever managers remain.
 */
#region Imports...

using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;

#endregion

internal sealed class ClassificationViewManagerRegistry
{
    #region Variables...

    /// <summary>
    /// Holds only managers whose constructor succeeded; entries leave the list only through
    /// HandleSinkDisposed.
    /// </summary>
    private readonly List<ClassificationTextViewManager> _sinks = new List<ClassificationTextViewManager>();

    #endregion

    #region Public Interface...

    /// <summary>
    /// Tries to create a text view sink and add it to the internal list.
    /// </summary>
    public void AddSink(IWpfTextView textView, IOutliningManagerService monitorService, IClassificationTypeRegistryService classificationTypeRegistry,
      IEditorOperationsFactoryService editorOperations, FlagSet flags)
    {
        try
        {
            ClassificationTextViewManager sink = null;

            // Constructor failures are logged here and leave sink null, so the else branch logs a
            // second message and nothing is added.
            try
            {
                sink = new ClassificationTextViewManager(textView, monitorService, classificationTypeRegistry, editorOperations, flags);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            if (sink != null)
            {
                // The listener is attached before the manager enters the list, so any later firing
                // of it can find and remove the entry.
                sink.AddRefreshListener(new EventHandler(this.HandleSinkDisposed));
                this._sinks.Add(sink);
            }
            else
            {
                DebugLog.LogMessage("TextViewSinkManager.Add - sink is null");
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void HandleSinkDisposed(object sender, EventArgs e)
    {
        try
        {
            var sink = sender as ClassificationTextViewManager;

            if (sink != null)
            {
                // Remove on a manager that is not in the list returns false and changes nothing,
                // so a repeated event is harmless.
                this._sinks.Remove(sink);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    public void NotifyAll(FlagSet flags)
    {
        // This loop has no try block, so an exception from one manager's ApplySettings skips the
        // managers after it and reaches the caller.
        foreach (var sink in this._sinks)
        {
            sink.ApplySettings(flags);
        }
    }

    #endregion
}
