/*
 * Holds one TextViewEventSink per added text view until that sink reports closing. AddSink builds
 * the sink, subscribes OnSinkClosed to its closed notification and stores it; a constructor that
 * throws is swallowed and logged as a null sink. OnSinkClosed then removes the sender from the
 * list.
 */
using Microsoft.VisualStudio.Text.Editor;
using System;
using System.Collections.Generic;

internal sealed class ViewSinkRegistry
{
    private List<TextViewEventSink> sinks = new List<TextViewEventSink>();
    

    public ViewSinkRegistry()
    {
    }

    public void AddSink(IWpfTextView textView)
    {
        try
        {
            TextViewEventSink sink = (TextViewEventSink)null;
            try
            {
                sink = new TextViewEventSink(textView);
            }
            catch
            {
            }
            if (sink != null)
            {
                sink.AddClosedListener(new EventHandler(this.OnSinkClosed));
                this.sinks.Add(sink);
            }
            else
                DebugLog.LogMessage("TextViewSinkManager.Add - sink is null");
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnSinkClosed(object sender, EventArgs e) //Sink Closed
    {
        try
        {
            TextViewEventSink sink = sender as TextViewEventSink;
            // List.Remove takes out the first equal entry and leaves the list unchanged if the
            // sink is absent, so a repeated close notification changes nothing.
            if (sink != null)
                this.sinks.Remove(sink);
            else
                DebugLog.LogMessage("TextViewSinkManager._sink_Closed - sink is null");
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
