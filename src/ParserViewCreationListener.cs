/*
 * Listens for new WPF document views of code content. Each view is handed to a sink manager the
 * first time it is visible or focused, but only when its buffer's content type is in the supported
 * language list. A list of handled views keeps a view from being passed on twice. Closing a view
 * detaches both event handlers and removes it from that list. The constructor also starts a
 * one-shot timer that runs a trial-period check a few seconds later; if the check fails,
 * activation is marked expired and a warning dialog is shown.
 */
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

[Export(typeof(IWpfTextViewCreationListener))]
[ContentType("code")]
[TextViewRole("DOCUMENT")]
internal sealed class ParserViewCreationListener : IWpfTextViewCreationListener, IDisposable
{
    /// <summary>
    /// Views already processed by OnViewFocused; entries are removed in OnViewClosed.
    /// </summary>
    List<object> handledViews = null;

    TextViewSinkManager sinkManager = null;

    System.Threading.Timer checkTimer = null;
    bool disposed = false;

    public ParserViewCreationListener()
    {
        try
        {
            this.handledViews = new List<object>();
            this.sinkManager = new TextViewSinkManager();

            // The first delay is randomized: seconds is 3 to 8 and milliseconds is 200 to 998,
            // because Next excludes its upper bound. For example, 5 and 400 give 5400 ms. Infinite
            // as the period makes the timer fire only once.
            System.Random rn = new System.Random();
            int seconds = rn.Next(3, 9);
            int milliseconds = rn.Next(200, 999);
            this.checkTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnCheckTimer), null, (seconds * 1000) + milliseconds, System.Threading.Timeout.Infinite);
        }
        catch { }

        // Any failure in the block above is swallowed, so a null sinkManager afterward is how it
        // shows up, and it is logged here.
        if (this.sinkManager == null)
        {
            DebugLog.LogMessage("Parser.TextViewCreationListener constructor - sinkManager is null");
        }
    }

    void OnCheckTimer(object state)
    {
        // Runs once on a thread-pool thread when the timer fires; nothing happens while the trial
        // check passes.
        if (!TrialPeriodCheck.IsWithinTrialPeriod())
        {
            string version = string.Empty;
            try
            {
                // The version text is used only in the message. It comes from the file version of
                // the first loaded assembly whose full name starts with "CorEdit", and it stays
                // empty if none is found or the lookup fails.
                System.Reflection.Assembly assembly = System.Linq.Enumerable.FirstOrDefault<System.Reflection.Assembly>(AppDomain.CurrentDomain.GetAssemblies(), delegate (System.Reflection.Assembly a) { return a.FullName.StartsWith("CorEdit"); });

                if (assembly != null)
                {
                    var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                    version = string.Format(" (v{0})", fileVersionInfo.FileVersion);
                }
            }
            catch
            {
            }

            // Activation is marked expired before the dialog is shown; the dialog is owned by the
            // main IDE window.
            PackageServices.Activation = ActivationState.Expired;
            WindowHandleWrapper owner = new WindowHandleWrapper((IntPtr)PackageServices.GetDte().MainWindow.HWnd);
            string msg = string.Format("Please update 'CodeSMART Core', as your version{0} is too old. Either use the Visual Studio Extension Manager (menu: Tools / Extension Manager) or re-download from the Visual Studio Gallery.\n\nMost 'CodeSMART Core' features will cease functioning now.", version);
            System.Windows.Forms.MessageBox.Show(owner, msg, "CodeSMART Core", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }
    }


    void IWpfTextViewCreationListener.TextViewCreated(IWpfTextView textView)
    {
        textView.Closed += OnViewClosed;
        // A view that is already visible is handled at once; otherwise handling waits for its
        // first aggregate focus.
        if (textView.VisualElement.IsVisible)
        {
            this.OnViewFocused(textView, null);
        }
        else
        {
            textView.GotAggregateFocus += OnViewFocused;
        }
    }

    void OnViewFocused(object sender, EventArgs e)
    {
        // A view can arrive both here and through GotAggregateFocus, so the list keeps each view
        // from being added twice. The handler stays attached until the view closes, when the view
        // is also removed from the list.
        if (this.handledViews.Contains(sender)) return;
        this.handledViews.Add(sender);

        try
        {
            // Both callers pass the view itself as the sender.
            IWpfTextView wpfTextView = sender as IWpfTextView;
            if (wpfTextView.TextBuffer == null)
            {
                DebugLog.LogMessage("TextViewSink constructor - buffer is null");
                return;
            }

            string contType = string.Empty;
            // Errors reading the content type are ignored, and the name is then checked against
            // the supported languages as it stands.
            try
            {
                contType = wpfTextView.TextBuffer.ContentType.TypeName;
            }
            catch { }
            // Views of unsupported languages stay in handledViews, so later focus events do not
            // check them again.
            if (!SupportedLanguages.SupportedLanguageNames.Contains(contType))
                return;

            if (this.sinkManager != null)
            {
                this.sinkManager.AddTextView(wpfTextView);
            }
            else
            {
                DebugLog.LogMessage("Parser._textView_GotAggregateFocus.TextViewCreated - sinkManager is null");
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }


    void OnViewClosed(object sender, EventArgs e)
    {
        IWpfTextView view = sender as IWpfTextView;
        if (view == null) return;
        // Detaching both handlers lets the closed view drop its references to this listener.
        view.GotAggregateFocus -= OnViewFocused;
        view.Closed -= OnViewClosed;
        if (this.handledViews != null) this.handledViews.Remove(view);
    }

    void Dispose(bool disposing)
    {
        // The disposed flag makes every Dispose call after the first do nothing.
        if (!this.disposed)
        {
            if (disposing)
            {
                this.checkTimer.Dispose();
            }

            this.disposed = true;
        }
    }
    public void Dispose()
    {
        this.Dispose(true);
    }

}
