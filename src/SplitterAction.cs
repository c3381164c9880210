/// <summary>
/// What the code map's width splitter did: a resize by dragging, or collapsing, restoring, hiding or showing the pane.
/// </summary>
internal enum SplitterAction
{
    Resize,
    Collapse,
    Restore,
    Hide,
    Show
}
