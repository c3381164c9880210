/// <summary>
/// Where a project's ".vs10x" data file is kept: in the user's profile or beside the project file.
/// </summary>
internal enum StorageLocation
{
    Appdata,
    Project
}
