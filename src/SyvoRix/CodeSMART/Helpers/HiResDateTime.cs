using System;
using System.Diagnostics;

namespace SyvoRix.CodeSMART.Helpers
{
    /// <summary>
    /// UTC time with the resolution of the performance counter, used to time log entries and to
    /// stamp requests so that the latest one wins.
    /// </summary>
    internal static class HiResDateTime
    {
        private static readonly DateTime _start = DateTime.UtcNow;
        private static readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public static DateTime UtcNow
        {
            get { return _start.AddTicks(_stopwatch.Elapsed.Ticks); }
        }
    }
}
