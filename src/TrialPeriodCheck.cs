/*
 * Decides whether the trial is still running. It uses the number of days since a fixed start and
 * the private part of the file version of the first loaded assembly that IsCoreAssembly accepts.
 * Returns false if no such assembly is found.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

internal static partial class TrialPeriodCheck
{
    public static bool IsWithinTrialPeriod()
    {
        Assembly assembly = null;
        try
        {
            assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(IsCoreAssembly);
        }
        catch
        {
        }

        if (assembly != null)
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            int daysSinceStart = (int)DateTime.Now.Subtract(new DateTime(2014, 11, 1)).TotalDays;
            // Example: 100 days elapsed with a private part of 80 gives 30 - 20 = 10, so true; 111
            // days would give -1, so false.
            return 30 - (daysSinceStart - versionInfo.FilePrivatePart) >= 0;
        }

        return false;
    }
}
