/*
 * Exports a format definition for the "CS14MethodPubDefClassification" classification that is
 * hidden from the options UI and ordered after "High Priority". Its constructor sets no format
 * properties.
 */
#region Our using

using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#endregion

[ClassificationType(ClassificationTypeNames = "CS14MethodPubDefClassification")]
[UserVisible(false)]
[Export(typeof(EditorFormatDefinition))]
[Order(After = "High Priority")]
[Name("CS14MethodPubDefClassificationFormat")]
internal sealed class PublicMethodFormatDefinition : ClassificationFormatDefinition {
	public PublicMethodFormatDefinition() {}
}
