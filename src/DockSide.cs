/// <summary>
/// Side of the editor that the code map margin stands on; the value is the CM_Side setting.
/// </summary>
internal enum DockSide
{
    Left = 0,
    Right = 1
}
