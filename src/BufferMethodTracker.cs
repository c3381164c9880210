/*
 * Wraps a text buffer with a parser chosen by the buffer's source language, and passes the
 * parser's two notifications on to its own subscribers. The constructor sets the buffer, project
 * item and language. It then creates a C# or Visual Basic parser, hooks that parser's events, and
 * turns tracking on only when a parser exists. Subscribers are kept in two delegate fields.
 * Additions and removals to these fields use compare-and-swap loops, so concurrent calls do not
 * lose each other's changes. The parser's completion event is raised onward as a plain EventArgs
 * notification, and its modify event is forwarded with its SearchEventArgs. Exceptions thrown by
 * subscribers are logged and go no further.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;

sealed class BufferMethodTracker : EditorDocumentBase
{
    private EventHandler m_EntityChangesChanged;
    private EventHandler<SearchEventArgs> m_SyntaxTreeChanged;

    /// <summary>
    /// The public constructor chains here, so the context provider is disabled before any buffer or
    /// parser setup runs.
    /// </summary>
    private BufferMethodTracker(): base()
    {
        this.SetContextProvider(ContextMode.Disable); 
    }

    /// <summary>
    /// For a language other than C# or Visual Basic, editorService stays null. No parser events are
    /// hooked, the parse mode is never set, and SetActive does nothing.
    /// </summary>
    public BufferMethodTracker(ITextBuffer buffer) : this()
	{
		this.SetTextBuffer(buffer); 
		this.SetProjectItem(ProjectItemHelper.FindProjectItemForBuffer(buffer));
		this.GetProjectItem();
		this.SetTagParser(CodeElementSpans.GetSourceLanguage(this.GetTextBuffer()));
		
		if (this.GetTagParser() == LanguageKind.CSharp)
		{
			this.editorService = new CSharpCodeFlowParser(this.GetTextBuffer(), this);
		}
		else if (this.GetTagParser() == LanguageKind.VisualBasic)
		{
			this.editorService = new VisualBasicCodeFlowBuilder(this.GetTextBuffer(), this);
		}
		
		// This must come after editorService is assigned, because it hooks nothing while that
		// field is null.
		this.SyntaxTreeChanged_SetEvents();
		
		if (this.editorService != null)
            this.SetParseMode(TrackerState.Active);
	}
		
	/// <summary>
	/// Adds without a lock. It reads the current list, combines the handler into it, and publishes
	/// the result only if the field still holds what was read. If another thread changed the field
	/// in between, CompareExchange returns that newer list, which differs from desired, so the loop
	/// combines again onto it.
	/// </summary>
	internal void AddChanged(EventHandler handler)
    {
        EventHandler storedHandler = m_EntityChangesChanged;
        EventHandler desired;
        do
        {
            desired = storedHandler;
            EventHandler combined = (EventHandler)Delegate.Combine(desired, handler);
            storedHandler = System.Threading.Interlocked.CompareExchange(ref m_EntityChangesChanged, combined, desired);
        } while (storedHandler != desired);
    }

    /// <summary>
    /// Uses the same retry loop as AddChanged. Removing a handler that is not in the list leaves
    /// the list unchanged, and the exchange still succeeds.
    /// </summary>
    internal void RemoveChanged(EventHandler handler)
    {
        EventHandler storedHandler = m_EntityChangesChanged;
        EventHandler desired;
        do
        {
            desired = storedHandler;
            EventHandler removed = (EventHandler)Delegate.Remove(desired, handler);
            storedHandler = System.Threading.Interlocked.CompareExchange(ref m_EntityChangesChanged, removed, desired);
        }
        while (storedHandler != desired);
    }

    private void OnEntityChangesChanged()
    {
        // Copying to a local means a removal on another thread between the null check and the call
        // cannot make the call hit null.
        EventHandler e = m_EntityChangesChanged;
        if (e != null) 
        {
            e(this, new EventArgs());
        }
        
    }
        
    /// <summary>
    /// Uses the same compare-and-swap loop as AddChanged, but for the list that receives
    /// SearchEventArgs.
    /// </summary>
    internal void CreateEventListener_TaggerIsStillNeeded(EventHandler<SearchEventArgs> handler)
    {
        EventHandler<SearchEventArgs> storedHandler = m_SyntaxTreeChanged;
        EventHandler<SearchEventArgs> desired;
        do
        {
            desired = storedHandler;
            EventHandler<SearchEventArgs> combined = (EventHandler<SearchEventArgs>)Delegate.Combine(desired, handler);
            storedHandler = System.Threading.Interlocked.CompareExchange(ref m_SyntaxTreeChanged, combined, desired);
        } while (storedHandler != desired);
    }

   
    /// <summary>
    /// This is the matching removal. It retries until no other thread has replaced the list between
    /// the read and the exchange.
    /// </summary>
    internal void DeleteEventListener_TaggerIsStillNeeded(EventHandler<SearchEventArgs> handler) 
    {
        EventHandler<SearchEventArgs> storedHandler = m_SyntaxTreeChanged;
        EventHandler<SearchEventArgs> desired;
        do
        {
            desired = storedHandler;
            EventHandler<SearchEventArgs> removed = (EventHandler<SearchEventArgs>)Delegate.Remove(desired, handler);
            storedHandler = System.Threading.Interlocked.CompareExchange(ref m_SyntaxTreeChanged, removed, desired);
        }
        while (storedHandler != desired);
    }

    private void OnChangesChanged(SearchEventArgs e)
    {
        EventHandler<SearchEventArgs> storedHandler = m_SyntaxTreeChanged;
        if (storedHandler != null)
        {
            storedHandler(this, e);
        }
    }

    /// <summary>
    /// Both parser events go to overloads of SyntaxTreeChanged_OnChanged. The delegate type built
    /// on each line decides which overload is bound.
    /// </summary>
    private void SyntaxTreeChanged_SetEvents()
    {
        if (this.editorService != null)
        {
            this.editorService.AddCompletedHandler(new EventHandler(this.SyntaxTreeChanged_OnChanged));
            this.editorService._AddOnParserModifyListener(new EventHandler<SearchEventArgs>(this.SyntaxTreeChanged_OnChanged));
        }
    }

    /// <summary>
    /// A multicast delegate stops at the first handler that throws, so later subscribers are
    /// skipped. The catch only keeps the exception from reaching the parser.
    /// </summary>
    private void SyntaxTreeChanged_OnChanged(object sender, SearchEventArgs e)
    {
        try
        {
            this.OnChangesChanged(e);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Passes the flag to the parser's BeginParse. When no parser was created for the buffer's
    /// language, the call is ignored.
    /// </summary>
    public void SetActive(bool newSetting)
    {
        if (this.editorService != null)
            this.editorService.BeginParse(newSetting);
    }

    private void SyntaxTreeChanged_OnChanged(object sender, EventArgs e)
    {
        try
        {
            this.OnEntityChangesChanged();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
