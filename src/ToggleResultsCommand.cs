/*
 * Handles command 13089. After the base handling, it asks the context's controller to select the
 * edge match in the backward direction, passing true, and logs any failure.
 */
using System;

sealed class ToggleResultsCommand : ContextCommand
{
	public ToggleResultsCommand(StringsReviewPane package) : 
		base(package,13089,true,false)
	{
	}
	
    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try 
        {   
			this.GetContext().GetController().SelectEdgeMatch(SearchDirection.Backward, true); 
		}
        catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }
}
