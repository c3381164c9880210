using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region Selection Foreground
/// <summary>
/// Defines a bold editor format for the selection foreground.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "selection-foreground")]
[Name("selection-foreground")]
[UserVisible(true)]
[Order(After = Priority.High)]
internal sealed class SelectionForegroundFormat : ClassificationFormatDefinition
{
    /// <summary>
    /// Exported type definition that the format's classification name refers to; the two names must
    /// match.
    /// </summary>
    [Export(typeof(ClassificationTypeDefinition))]
    [Name("selection-foreground")]
    internal static ClassificationTypeDefinition SelectionForegroundType;

    /// <summary>
    /// The display name appears in the editor's font and color options, because the format is user
    /// visible.
    /// </summary>
    public SelectionForegroundFormat()
    {
        this.DisplayName = "Selection Foreground";   //Human readable version of the name
        this.IsBold = true;
    }
}
#endregion
