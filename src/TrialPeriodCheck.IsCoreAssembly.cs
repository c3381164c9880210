using System.Reflection;

internal static partial class TrialPeriodCheck
{
    /// <summary>
    /// The core assembly is the one whose full name starts with "CorEdit".
    /// </summary>
    internal static bool IsCoreAssembly(Assembly assembly)
    {
        return assembly.FullName.StartsWith("CorEdit");
    }
}
