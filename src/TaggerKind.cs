/// <summary>
/// Which code-element names a ClassificationTagger classifies; each kind has its own
/// classification type and span collection in the view's CodeElementTagger.
/// </summary>
internal enum TaggerKind
{
	ClassDefinition,
	MethodPrivateDefinition,
	MethodPublicDefinition,
	ConstructorDefinition,
	PropertyDefinition,
	RegionDefinition,
	Attribute
}
