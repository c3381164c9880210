namespace SyvoRix.CodeSMART.Persistence
{
    /// <summary>
    /// A row of the Projects table: one per Visual Studio project, found by its project GUID (lower
    /// case); its Id is given by the database when the row is submitted.
    /// </summary>
    internal sealed class ProjectData
    {
        public int Id { get; set; }

        public string GuidId { get; set; }
    }
}
