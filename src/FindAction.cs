/// <summary>
/// The button that closed the find dialog: Find, or Replace (writes the replacements into the
/// files, or into their open editors, and lists them).
/// </summary>
internal enum FindAction
{
  FIND,
  REPLACE
}
