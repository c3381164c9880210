using System;

internal static partial class TextViewHelpers
{
    private sealed partial class DedentCache
    {
        /// <summary>
        /// Lines of blanks only do not count when the common indent is measured.
        /// </summary>
        public bool IsNonEmpty(string line)
        {
            return line.Trim().Length > 0;
        }

        /// <summary>
        /// Number of leading blank characters of the line.
        /// </summary>
        public int GetIndent(string line)
        {
            return line.Length - line.TrimStart().Length;
        }

        /// <summary>
        /// Drops the blanks at the end of the line (a line break's '\r' among them).
        /// </summary>
        public string TrimLine(string line)
        {
            return line.TrimEnd();
        }
    }

    private sealed partial class DedentContext
    {
        /// <summary>
        /// Removes the indent that all lines share; a shorter line loses its leading blanks.
        /// </summary>
        public string RemoveIndent(string line)
        {
            int indent = line.Length - line.TrimStart().Length;
            return line.Substring(Math.Min(indent, minIndent));
        }
    }
}
