/// <summary>
/// The scope code statistics are gathered over; the values are the ones the scope dialog stores
/// in Stats_LastScope (0 the active document, 1 its project, 2 the whole solution).
/// </summary>
internal enum StatisticsScope
{
    Document = 0,
    Project = 1,
    Solution = 2
}
