namespace SyvoRix.CodeSMART.Persistence
{
    /// <summary>
    /// A row of the Documents table: a file of a project (ProjectId is the ProjectData Id), named
    /// by its path relative to the project's folder, in lower case.
    /// </summary>
    internal sealed class DocumentData
    {
        public int ProjectId { get; set; }

        public string RelativeFullName { get; set; }
    }
}
