/// <summary>
/// Which part of a code element the caret is in: a property's getter or setter, or the whole
/// element (a function body counts as the whole).
/// </summary>
internal enum ElementPart
{
  Function,
  Getter,
  Setter,
  Whole
}
