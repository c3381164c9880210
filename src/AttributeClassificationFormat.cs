/*
 * Exports an editor format definition for the classification type named in its attribute; it sets
 * no format values, is hidden from users, and is ordered after high priority.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CS14AttributeClassification")]
[Name("CS14AttributeClassificationFormat")]
[UserVisible(false)]
[Order(After = Priority.High)]
internal sealed class AttributeClassificationFormat : ClassificationFormatDefinition
{
}
