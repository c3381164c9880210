/*
 * One search-result line plus up to two context lines above and below it, with the matches found
 * on that line. The base class receives the text lines and the show-context setting, read once at
 * construction. The constructor tags each match node with this result, so a match can reach the
 * line that owns it, and it derives the context line numbers from the match line.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;

namespace App.CodeMap
{
    internal sealed class SearchResultItem2 : SearchResultBase
    {
        private bool isReplaceMode;
        private IList<TreeNodeItem> matches;
        private ReplaceModeItem header;
        private HighlightPalette matchColorServer;

        /// <summary>
        /// Passing null for matchItems throws in the loop before any property is set.
        /// </summary>
        public SearchResultItem2(string line, string above, string above2, string below, string below2, int lineNumber, IList<TreeNodeItem> matchItems, HighlightPalette colorServer, ReplaceModeItem headerItem)
                : base(line, above, above2, below, below2, SyvoRix.CodeSMART.Features.ProFind.Settings.Default.PF_ShowContext)
        {
            foreach (TreeNodeItem match in matchItems)
            {
                // The tag is set before Matches is assigned, so every match already points to this
                // result when the "Matches" notification goes out.
                match.SetTag(this);
            }

            Matches = matchItems;
            MatchLineNumber = lineNumber;
            ContextLineNumberAbove2 = lineNumber - 2;
            ContextLineNumberAbove = lineNumber - 1;
            ContextLineNumberBelow = lineNumber + 1;
            ContextLineNumberBelow2 = lineNumber + 2;
            MatchColorServer = colorServer;
            Header = headerItem;
        }

        public bool IsReplaceMode
        {
            get
            {
                return isReplaceMode;
            }

            set
            {
                isReplaceMode = value;
                RaisePropertyChanged("IsReplaceMode");
            }
        }

        public IList<TreeNodeItem> Matches
        {
            get
            {
                return matches;
            }

            set
            {
                matches = value;
                RaisePropertyChanged("Matches");
            }
        }

        /// <summary>
        /// Has no change notification, so a new header is not shown until bindings read it again.
        /// </summary>
        public ReplaceModeItem Header
        {
            get
            {
                return header;
            }

            set
            {
                header = value;
            }
        }

        public HighlightPalette MatchColorServer
        {
            get
            {
                return matchColorServer;
            }

            set
            {
                matchColorServer = value;
                RaisePropertyChanged("MatchColorServer");
            }
        }
    }
}
