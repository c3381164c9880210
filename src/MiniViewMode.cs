/// <summary>
/// Which tree the code map pane shows: the full tree, the user's mini view, the local history or the colour-labelled items.
/// </summary>
internal enum MiniViewMode
{
    Normal,
    UserDefined,
    History,
    Labeled
}
