/*
 * Exports through MEF an editor classification format for text tagged with the
 * CodeSMART.CommentXLClassifType classification type. The format is listed for users under its
 * display name and ordered after the High Priority formats. The constructor sets only the display
 * name, so every visual property keeps the default of ClassificationFormatDefinition.
 */
using System;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

using System.Windows;

using System.Windows.Controls;


using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Projection;
using Microsoft.VisualStudio.Text.Adornments;

using System.ComponentModel.Composition;

[Microsoft.VisualStudio.Text.Classification.ClassificationTypeAttribute(ClassificationTypeNames = "CodeSMART.CommentXLClassifType")]
[Microsoft.VisualStudio.Text.Classification.UserVisibleAttribute((Boolean)true)]
[Microsoft.VisualStudio.Utilities.OrderAttribute(After = "High Priority")]
[Microsoft.VisualStudio.Utilities.NameAttribute("CodeSMART.CommentXLClassifFormat")]
[Export(typeof(Microsoft.VisualStudio.Text.Classification.EditorFormatDefinition))]
sealed class CommentXlFormat : Microsoft.VisualStudio.Text.Classification.ClassificationFormatDefinition
{
	public CommentXlFormat()
	{
		// Any exception from setting the name is logged and kept inside the constructor, so the
		// export is still created.
		try
		{
			this.DisplayName = "Comment, Rich, XL (by CodeSMART)";
		}
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }	    
    }
}
