/*
 * Exports editor format definitions through MEF for five classification types, each ordered after
 * High Priority. One format is user-visible and paints important rich comments in red. The other
 * four are hidden formats for the CS14 ...Def classification types, and they declare no colors of
 * their own.
 */
using System;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;
using System.Windows.Media;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentImportantClassifType")]
[Name("CodeSMART.CommentImportantClassifFormat")]
[UserVisible(true)]
// Determines the order that the constituent parts
// of the formatting will be appended. Specifies which colors
// are overriden, and which colors are used for blending when
// constructing the color of the overall format.
[Order(After = "High Priority")]
internal sealed class CommentImportantClassificationFormat : ClassificationFormatDefinition {
    /// <summary>
    /// If setting the properties fails, the exception is logged and the instance is still
    /// constructed, so composition does not fail.
    /// </summary>
    public CommentImportantClassificationFormat() {
        try {
            // This label is how the entry appears among the editor's Fonts and Colors items.
            DisplayName = "Comment, Rich, Important (by CodeSMART)";
            // The ARGB values are opaque alpha with full red and no green or blue, which gives
            // pure red.
            ForegroundColor = Color.FromArgb(0xff, 0xff, 0x00, 0x00);
        }
        catch (Exception e) {
            DebugLog.LogException(e);
        }
    }
}

/// <summary>
/// UserVisible(false) keeps this format out of the Fonts and Colors list. The empty body sets no
/// colors, so the format only registers a name and an order for its classification type.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CS14ClassDefClassification")]
[Name("CS14ClassDefClassificationFormat")]
[UserVisible(false)]
[Order(After = "High Priority")]
internal sealed class ClassDefClassificationFormat : ClassificationFormatDefinition {
}

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CS14RegionDefClassification")]
[Name("CS14RegionDefClassificationFormat")]
[UserVisible(false)]
[Order(After = "High Priority")]
internal sealed class RegionDefClassificationFormat : ClassificationFormatDefinition {
}

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CS14CtrDefClassification")]
[Name("CS14CtrDefClassificationFormat")]
[UserVisible(false)]
[Order(After = "High Priority")]
internal sealed class CtrDefClassificationFormat : ClassificationFormatDefinition {
}

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CS14PropDefClassification")]
[Name("CS14PropDefClassificationFormat")]
[UserVisible(false)]
[Order(After = "High Priority")]
internal sealed class PropDefClassificationFormat : ClassificationFormatDefinition {
}
