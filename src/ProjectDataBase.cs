/*
 * Declares per-project data that is initialized from a DTE Project, validated and walked.
 */
using EnvDTE;

internal interface ProjectDataBase
{
    void Initialize(Project project);

    void ValidateAtLoad();

    void Walk();
}
