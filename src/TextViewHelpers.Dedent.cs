using System;
using System.Linq;

internal static partial class TextViewHelpers
{
    private sealed partial class DedentCache
    {
        /// <summary>
        /// A line counts when it holds more than white space.
        /// </summary>
        public bool IsNonEmpty(string line)
        {
            return line != null && line.Trim().Length > 0;
        }

        /// <summary>
        /// The number of white-space characters the line starts with; a tab counts as one.
        /// </summary>
        public int GetIndent(string line)
        {
            return line.TakeWhile(char.IsWhiteSpace).Count();
        }

        public string TrimLine(string line)
        {
            return line == null ? string.Empty : line.TrimEnd();
        }
    }

    private sealed partial class DedentContext
    {
        /// <summary>
        /// Removes the common indent; a shorter (white-space only) line loses its leading white
        /// space.
        /// </summary>
        public string RemoveIndent(string line)
        {
            if (line.Length >= minIndent && line.Take(minIndent).All(char.IsWhiteSpace))
            {
                return line.Substring(minIndent);
            }
            return line.TrimStart();
        }
    }
}
