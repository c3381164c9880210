/*
 * One search result line with up to two context lines above and below it; a settings flag passed
 * to the base decides whether context is shown. The constructor tags every match with this item so
 * each match can find its line, and it numbers the context lines from the first and last lines of
 * the match.
 */
using System.Collections.Generic;

namespace App.CodeMap
{
   internal sealed class SearchResultItem : SearchResultBase
   {
      private IList<ResultTreeItem> _matches;
      private ResultHeader _header;
      
      public SearchResultItem(string line, string above, string above2, string below, string below2, int aLine, int bLine, IList<ResultTreeItem> aMatches, ResultHeader header)
         : base(line, above, above2, below, below2, SyvoRix.CodeSMART.Features.StringsReview.Settings.Default.StrRev_ShowContext)
      {
         foreach (ResultTreeItem match in aMatches)
         {
            match.SetTag(this);
         }

         Matches = aMatches;
         MatchLineNumber = aLine;
         // Context above counts back from aLine and context below counts forward from bLine; for
         // aLine 10 and bLine 12 that gives 8, 9, 13 and 14.
         ContextLineNumberAbove2 = aLine - 2;
         ContextLineNumberAbove = aLine - 1;
         ContextLineNumberBelow = bLine + 1;
         ContextLineNumberBelow2 = bLine + 2;

         Header = header;
      }
      
      public IList<ResultTreeItem> Matches
      {
         get
         {
            return this._matches;
         }
         set
         {
            this._matches = value;
            RaisePropertyChanged("Matches");
         }
      }

      public ResultHeader Header
      {
         get
         {
            return _header;
         }
         set
         {
            _header = value;
         }
      }
   }
}
