/*
 * Opens a project item through EnvDTE and reports whether a window came back. Web files, and items
 * whose FileCodeModel is null or throws, open with one view kind. Items with a code model open
 * with the other. A failing Open call is swallowed and counts as no window.
 */
using EnvDTE;

#region static class ProjectItemOpener
internal static class ProjectItemOpener
{
    ///////////////////////////////////////////////////////////////////////
    public static bool OpenProjectItem(ProjectItem item, bool activate)
    {
        Window window = null;
        string viewKind = string.Empty;

        if (ProjectItemHelper.IsWebFile(item))
        {
            viewKind = "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}";
        }
        else
        {
            FileCodeModel codeModel = null;
            try
            {
                codeModel = item.FileCodeModel;
            }
            catch { }

            viewKind = codeModel != null ?
                "{7651A701-06E5-11D1-8EBD-00A0C90F26EA}" :
                "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}";
        }

        try
        {
            window = item.Open(viewKind);
        }
        catch { }

        // Activation is optional; the return value depends only on whether a window was produced.
        if (activate && window != null)
        {
            window.Activate();
        }

        return window != null;
    }
}
#endregion
