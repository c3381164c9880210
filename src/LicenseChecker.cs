/*
 * Returns true when the stored key parses to a future timestamp, or otherwise while the usage day
 * count is 0 to 29. Outside that range it shows a license dialog and returns false.
 */
using System;
using System.Linq;

static class LicenseChecker
{
	static string[] rejectedKeys = new string[0];

	//------------------------------------------------------------------------------
	static public bool CheckLicense()
	{
		string keyText;
		int usageDays = UsageDayCounter.GetDayCount();
		int expiryComparison;
		StampedEntry keyEntry;
		var keyParser = new SerialKeyParser();

		keyText = SyvoRix.CodeSMART.Settings.Default.AkFullText;
		expiryComparison = 0;
		// Empty or rejected keys leave expiryComparison at 0, which fails.
		if (keyText.Length > 0 && !rejectedKeys.Contains(keyText))
		{
			keyEntry = keyParser.ParseKey(keyText);
			if (keyEntry != null)
				expiryComparison = DateTime.Compare(keyEntry.timestamp, DateTime.Now);
		}

		if (expiryComparison > 0)
			return true;

		const int trialDays = 29;

		if (usageDays < 0 || usageDays > trialDays)
		{
			var licenseForm = new LicenseDialog(false);
			licenseForm.ShowDialog();
			return false;
		}
		return true;
	}
}
