/*
 * Counts the project items that satisfy a predicate, for one project or for every project in a
 * solution, by walking the 1-based DTE collections recursively into nested items and subprojects.
 * Null inputs count as zero, and entries whose lookup throws are skipped.
 */
using System;

sealed class ProjectItemCounter {
    #region Static Methods

    public static int CountProjectItems(
       EnvDTE.Project aProject,
       Func<EnvDTE.ProjectItem, bool> aPredicate
   ) {
        if (aProject == null)
            return 0;
        return CountItems(aProject.ProjectItems, aPredicate);
    }

    public static int CountSolutionItems(
       EnvDTE.Solution aSolution,
       Func<EnvDTE.ProjectItem, bool> aPredicate
   ) {
        if (aSolution == null)
            return 0;
        int count = 0;
        for (int i = 1; i <= aSolution.Projects.Count; i++) {
            EnvDTE.Project project = null;
            try {
                // A project that cannot be fetched is skipped instead of ending the count.
                project = aSolution.Projects.Item(i);
            } catch {
            }
            if (project != null)
                count += CountItems(project.ProjectItems, aPredicate);
        }
        return count;
    }

    #endregion

    static int CountItems(
       EnvDTE.ProjectItems items,
       Func<EnvDTE.ProjectItem, bool> predicate
   ) {
        // Count is read only inside the try below, since reading it can throw.
        if (items == null)
            return 0;

        int count = 0;
        int itemCount = 0;
        try {
            itemCount = items.Count;
        } catch {
        }
        // If reading Count threw, itemCount stays 0 and this collection adds nothing.
        for (int i = 1; i <= itemCount; i++) {
            EnvDTE.ProjectItem pi = items.Item(i);
            if (pi == null)
                continue;

            // An item that wraps a subproject is not tested itself; only the subproject's items
            // are counted.
            if (pi.SubProject != null) {
                count += CountItems(pi.SubProject.ProjectItems, predicate);
            } else if (pi.Collection == items) {
                if (predicate(pi))
                    count++;

                EnvDTE.ProjectItems subItems = null;
                try {
                    subItems = pi.ProjectItems;
                } catch {
                }
                if (subItems != null)
                    count += CountItems(subItems, predicate);
            }
        }
        return count;
    }
}
