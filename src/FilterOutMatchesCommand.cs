/*
 * Handles command 12850, which filters out the match currently selected in the results tree. It
 * flags the selected node as filtered out and clears its highlight run's background and cursor. It
 * then rolls the flag upward: the owning result is flagged when all its matches are out, and the
 * header is flagged when all the header's items are out. Finally it marks filtering as active for
 * the current tool window tab and refreshes command states and the active document. Any failure is
 * logged.
 */
using System;
using EnvDTE;

using App.CodeMap;

sealed class FilterOutMatchesCommand : ContextualCommandBase
{
	public FilterOutMatchesCommand(SuperFindPackage package) : 
		base(package,12850,true,true,false)
	{
	}

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        
        try { 
            TreeNodeItem cfog = this.GetHost().GetHelper().GetFirstValue();
            cfog.IsFilteredOutIndividually = true;
            System.Windows.Documents.Run cfoc = this.GetHost().GetHelper().GetRun();
            cfoc.Background = null;
            cfoc.Cursor = null;

            // Starts at true and is ANDed across the matches, so a single visible match turns it
            // false. An empty match list leaves it true.
            bool allItemsFilteredOut = true;
            
            SearchResultItem2 cfoi = cfog.GetTag();
            foreach (TreeNodeItem child in cfoi.Matches)
            {
                allItemsFilteredOut = allItemsFilteredOut && (child.IsFilteredOut || child.IsFilteredOutIndividually);           
            }
            cfoi.IsFilteredOutIndividually = allItemsFilteredOut; 
        
           // The header is checked only when the result became fully filtered. Because the flag
           // enters this loop still true, the header is flagged only if each of its items is
           // filtered out too.
           if (allItemsFilteredOut)
           {
               ReplaceModeItem header = cfoi.Header;

                foreach (ResultItemBase child in header.Items)
                {
                    allItemsFilteredOut = allItemsFilteredOut && (child.IsFilteredOut || child.IsFilteredOutIndividually);           
                }
                header.IsFilteredOutIndividually = allItemsFilteredOut;            
           }

            // FilterActive holds one entry per tool window tab, indexed by the tab that is current
            // now.
            this.GetHost().ResultsModel().FilterActive[this.GetHost().GetToolWindow().GetCurrentIndex()] = true;
            
            PackageServices.RefreshCommands();

            this.GetHost().GetPrimaryData().RefreshActiveDocument();

        }
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }   
    }
}
