/*
 * Drives one Visual Studio status bar progress indicator. The constructor starts it, step updates
 * and SetText repeat the Progress call with the current label and counts, and Clear or Dispose
 * ends it. A null status bar is accepted, and then only the fields change. The same cookie is
 * passed by reference to every call, so all of them address the same indicator.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

/// <summary>
/// Updates the status bar progress bar in Visual Studio.
/// </summary>
sealed class StatusBarProgress : IDisposable
{

    private string messageText = null;
    private IVsStatusbar statusBar = null;
    private uint cookie = 0;

    private uint step = 0;
    private uint totalSteps = 0;
    private readonly object pbLock = new object();
    private readonly object pbMessageLock = new object();


    public StatusBarProgress(IVsStatusbar statusBar, string messageText)
    {

        this.messageText = messageText ?? string.Empty;

        this.statusBar = statusBar;
        if (null != this.statusBar)
        {
            // An in-progress flag of 1 with zero counts shows an empty bar at once.
            this.statusBar.Progress(ref cookie, 1, string.Empty, 0, 0);
        }

    }

    public StatusBarProgress(IVsStatusbar statusBar, string messageText, int totalSteps) : this(statusBar, messageText)
    {
        this.totalSteps = (uint)totalSteps;
    }


    public uint GetMaximum()
    {
        return this.totalSteps;
    }

    public void SetMaximum(uint totalSteps)
    {
        this.totalSteps = totalSteps;
    }

    public void Increment()
    {
        UpdateProgress(step + 1);
    }

    public void AdvanceBy(int increment)
    {
        UpdateProgress(step + (uint)increment);
    }

    public void SetProgress(int step)
    {
        UpdateProgress((uint)step);
    }

    private void UpdateProgress(uint step)
    {
        lock (pbLock)
        {
            this.step = step;

            // Clamps to the maximum: with 10 total steps and step 9, AdvanceBy(5) gives 14, which
            // becomes 10.
            if (this.step > totalSteps)
                this.step = totalSteps;
        }
        if (null != this.statusBar)
        {
            this.statusBar.Progress(ref cookie, 1, this.messageText, this.step, this.totalSteps);
        }
    }

    public void SetText(string messageText)
    {
        lock (pbMessageLock)
        {
            this.messageText = messageText;
        }
        if (null != this.statusBar)
        {
            this.statusBar.Progress(ref cookie, 1, this.messageText, this.step, this.totalSteps);
        }
    }

    public void Dispose()
    {
        this.Clear();
    }

    public void Clear()
    {
        if (null != this.statusBar)
        {
            // An in-progress flag of 0 removes the indicator.
            this.statusBar.Progress(ref cookie, 0, string.Empty, 0, 0);
        }
    }

}
