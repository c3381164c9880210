using System;
using System.Reflection;

internal sealed partial class AboutOptionsPage
{
    private sealed partial class AssemblyFinder
    {
        /// <summary>
        /// The product's core assembly is the one whose full name starts with "CorEdit"; its file
        /// version is the version the page shows.
        /// </summary>
        public bool IsProductAssembly(Assembly assembly)
        {
            return assembly.FullName.StartsWith("CorEdit", StringComparison.Ordinal);
        }
    }
}
