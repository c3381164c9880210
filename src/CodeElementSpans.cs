using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;


internal static class CodeElementSpans
{
    public static Span EmptySpan = Span.FromBounds(0, 0);

    public static LanguageKind GetSourceLanguage(ITextBuffer buffer)
    {
        LanguageKind returnValue = LanguageKind.CMLangNA;
        string buffName = string.Empty;
        try {
            // A failing content type lookup leaves the name empty, giving CMLangNA.
            buffName = buffer.ContentType.TypeName;
        }
        catch {
            //Ignore...
        }


        if (buffName != null && buffName.Equals("CSharp"))
        {
            returnValue = LanguageKind.CSharp;
        }
        else if (buffName != null && buffName.Equals("Basic"))
        {
            returnValue = LanguageKind.VisualBasic;
        }
        else
        {
            // Must just be Binary or untitled, Return Invalid
            returnValue = LanguageKind.CMLangNA;
        }
        return returnValue;
    }


    /// <summary>
    /// Finds the node whose element span matches and returns its display span, caching it
    /// on the element.
    /// </summary>
    public static SnapshotSpan? GetFullBodySnapshotSpan(CodeModelElement element, ITextView view)
    {

        if ( element == null || view == null )
        {
            return null;
        }

        PresenterHost objICMWindow = ParserRegistry.GetParser(view);
        
        // Find the real thing 

        Span bodySpan = EmptySpan;
        // Might differ e.g. in the full body
        Span elementStart = element.GetElementSpan();
        element.GetKind();
        foreach (CodeModelElement objCurrentCE in objICMWindow.GetAllNodes())
        {
            if (objCurrentCE.GetElementSpan() == elementStart)
            {
                bodySpan = objCurrentCE.GetDisplaySpan();
                break;
            }
        }

        // The whole body wasn't found...
        if (bodySpan == EmptySpan)
        {
            DebugLog.LogFormat(LogLevel.Warning, "GetCodeElementFullBodySpan: Could not find code element '{0}' in static rfcm", new object[] { element.GetName() });
        }
        else {
            element.SetDisplaySpan(bodySpan);
        }
        return new SnapshotSpan(objICMWindow.GetSnapshot(), bodySpan);        

    }


    public static Span? GetCodeElementSpan(CodeModelElement element, ITextView view)
    {

        if (element == null || view == null)
        {
            return null;
        }

        PresenterHost objICMWindow = ParserRegistry.GetParser(view);

        
        // Might differ e.g. in the full body
        Span objStart = element.GetElementSpan();
        element.GetKind();


        // Return value
        Span objSpanReturnValue;

        // Find the real thing 
        foreach (CodeModelElement objCurrentCE in objICMWindow.GetAllNodes())
        {
            if (objCurrentCE.GetElementSpan() == objStart)
            {
                objSpanReturnValue = objCurrentCE.GetElementSpan();
                // Span runs from the element start to the end of the display span. Example:
                // display 100..180 and element start 120 give start 120, length 60.
                return new Span(objSpanReturnValue.Start, objCurrentCE.GetDisplaySpan().Length - (objSpanReturnValue.Start - objCurrentCE.GetDisplaySpan().Start));
            }
        }

        // Null also when no node has the element's span.
        return null;
    }
}
