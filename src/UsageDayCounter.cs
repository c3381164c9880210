using System;

/// <summary>
/// Counts the days the extension has been in use, from the first-use day kept in the root
/// settings. The first call stores today as that day.
/// </summary>
static class UsageDayCounter
{
	//------------------------------------------------------------------------------
	static public int GetDayCount()
	{
		var settings = SyvoRix.CodeSMART.Settings.Default;
		if (settings.FirstUseTicks <= 0)
		{
			settings.FirstUseTicks = DateTime.Today.Ticks;
			try
			{
				settings.Save();
			}
			catch (Exception ex)
			{
				DebugLog.LogException(ex);
			}
		}

		// Whole calendar days from the first-use day to today; a first-use day later than today
		// (clock set back) gives a negative count.
		DateTime firstUse = new DateTime(settings.FirstUseTicks).Date;
		return (DateTime.Today - firstUse).Days;
	}
}
