/// <summary>
/// The persistence store of PackageServices, apart from the rest because it needs SQL Server
/// Compact (PersistenceManager).
/// </summary>
internal static partial class PackageServices {
	private static PersistenceManager persistenceManager;

	static partial void CreatePersistenceManager() {
		persistenceManager = new PersistenceManager();
	}
}
