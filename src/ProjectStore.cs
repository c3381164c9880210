/*
 * Keeps one data object of type T per project, keyed by project name. Each object is serialized
 * with DataContractSerializer and written through AdsStorage under the store's stream name. The
 * file is a ".vs10x" file, either beside the project file or in an application-data folder named
 * after the project GUID. LoadProject reads the stored object or creates and initializes a new
 * one, and SaveAll and SaveProject write entries back. GetStoragePath picks the location from a
 * setting; when the file sits in the other location, it first calls MigrateFile to move it.
 */
#region Our using

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

#endregion

internal sealed class ProjectStore<T> where T : class, ProjectDataBase, new() {
	#region Private Fields

	/// <summary>
	/// False when the constructor got a null or empty name. Loading, lookup, rename and save then
	/// return early.
	/// </summary>
	private readonly bool isEnabled;
	// Key is Name for EnvDTE.Project
	private readonly Dictionary<string, T> entries = new Dictionary<string, T>();
	private readonly string streamName = "";

	#endregion

	#region Constructor

	private ProjectStore() {}

	public ProjectStore(string name) {
		if (string.IsNullOrEmpty(name)) {
			DebugLog.LogException("ProjectRepository: null or empty streamName, it's illegal", null);
			return;
		}
		isEnabled = true;
		streamName = name;
	}

	#endregion

	#region Methods

	public void WalkAll() {
		DebugLog.LogMessage("Walk All");
		foreach (var entry in entries) {
			DebugLog.LogMessage("WALKING DATASTORE");
			entry.Value.Walk();
		}
	}

	public IEnumerable<T> GetEntries() {
		return entries.Values;
	}

	public T GetEntry(Project project) {
		if (!isEnabled || project == null) {
			return null;
		}
		T entry;
		// Lookup is by name alone, so two projects with the same name share one entry.
		return entries.TryGetValue(project.Name, out entry) ? entry : null;
	}

	public void LoadAllProjects() {
		if (!isEnabled) {
			return;
		}
		// Clearing first means a full reload drops in-memory changes and re-reads each project
		// from its file.
		entries.Clear();
		foreach (var project in ProjectItemHelper.GetAllProjects()) {
			LoadProject(project);
		}
	}

	// This method look for the project's related ProjectRepository, or creates it if it's missing
	public void LoadProject(Project project) {
		if (!isEnabled || project == null) {
			return;
		}
		// An entry that already exists is kept. Loading twice neither re-reads the file nor throws
		// on a duplicate key.
		var existing = GetEntry(project);
		if (existing != null) {
			return;
		}

		// GetStoragePath may move the file between the two locations before it is read here.
		var path = GetStoragePath(project);
		if (path.Length == 0) {
			return;
		}

		if (File.Exists(path)) {
			using (var stream = AdsStorage.ReadStream(path, streamName)) {
				// The code falls through to a new default entry below when the stream is missing
				// or empty, or when deserialization fails (the error is logged).
				if (stream != null && stream.Length > 0) {
					var serializer = new DataContractSerializer(typeof(T));
					var data = default(T);
					try {
						data = serializer.ReadObject(stream) as T;
					} catch (System.Exception ex) {
						DebugLog.LogExceptionFormat("File {0}, stream {1}", ex, path, streamName);
					}
					if (data != null) {
						data.ValidateAtLoad();
						entries.Add(project.Name, data);
						return;
					}
				}
			}
		}
		// Used when no stored data could be read; Initialize gets the project so the new object
		// can set itself up from it.
		var created = new T();
		created.Initialize(project);
		entries.Add(project.Name, created);
	}

	/// <summary>
	/// Entries are keyed by project name, so a renamed project's entry moves to its new name. VS
	/// passes the old project file's full path; the old name is its file name.
	/// </summary>
	public void RenameProject(Project project, string oldName) {
		if (!isEnabled || project == null || string.IsNullOrEmpty(oldName)) {
			return;
		}
		// The full path is reduced to its file name, so "App.csproj" becomes "App". The entry
		// keeps its object and only its key changes. An old name with no entry does nothing.
		oldName = Path.GetFileNameWithoutExtension(oldName);
		T entry;
		if (entries.TryGetValue(oldName, out entry)) {
			entries.Remove(oldName);
			// The indexer overwrites any entry already stored under the new name.
			entries[project.Name] = entry;
		}
	}

	public void SaveAll() {
		if (!isEnabled) {
			return;
		}
		// Only projects currently returned by GetAllProjects are saved. Entries for projects no
		// longer listed are not written.
		foreach (var project in ProjectItemHelper.GetAllProjects()) {
			var data = GetEntry(project);
			if (data != null) {
				Save(project, data);
			}
		}
	}

	public void SaveProject(Project project) {
		if (!isEnabled) {
			return;
		}
		var data = GetEntry(project);
		if (data != null) {
			Save(project, data);
		}
	}

	private void Save(Project project, T data) {
		if (entries == null || project == null) {
			return;
		}
		// When called without data, falls back to the stored entry for the project.
		if (data == null) {
			data = GetEntry(project);
		}
		if (data == null) {
			return;
		}
		var path = GetStoragePath(project);
		if (path.Length == 0) {
			return;
		}

		var stream = new MemoryStream();
		var serializer = new DataContractSerializer(typeof(T));
		serializer.WriteObject(stream, data);
		AdsStorage.WriteStream(stream, path, streamName);
	}

	public void MigrateFile(Project project, StorageLocation target) {
		if (project != null) {
			var fullName = string.Empty;
			try {
				fullName = project.FullName;
			} catch {
			}
			var projectRootPath = string.Empty;
			if (fullName.Length > 0) {
				// The project-root file is the full project path with ".vs10x" appended, e.g.
				// "App.csproj" gives "App.csproj.vs10x".
				projectRootPath = $"{fullName}.vs10x";
			}
			// A move into application data needs an existing project-root file; otherwise nothing
			// happens.
			if (!File.Exists(projectRootPath) && target == StorageLocation.Appdata) {
				return;
			}
			var guid = GetProjectGuid(project);
			var folder = string.Format("{0}\\SyvoRix\\VS10x\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			if (guid.Length > 0 && folder.Length > 0) {
				if (!Directory.Exists(folder)) {
					// Only a move into application data creates the folder. A move out of a folder
					// that does not exist stops here.
					if (target == StorageLocation.Appdata) {
						try {
							Directory.CreateDirectory(folder);
						} catch {
						}
					} else {
						return;
					}
				}
				// The application-data file is named after the upper-case project GUID.
				var appDataPath = $"{folder}{guid}.vs10x";

				if (!File.Exists(appDataPath) && target == StorageLocation.Project) {
					return;
				}

				var source = (target == StorageLocation.Project) ? appDataPath : projectRootPath;
				var destination = (target == StorageLocation.Project) ? projectRootPath : appDataPath;

				// The destination is removed first because File.Copy without an overwrite flag
				// throws if the target exists. The source is deleted only once the copy is
				// present.
				if (File.Exists(destination)) {
					File.Delete(destination);
				}
				File.Copy(source, destination);
				if (File.Exists(destination)) {
					File.Delete(source);
				}
			}
		}
	}

	public StorageLocation GetStorageLocation() {
		return (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_StoreVS10xFileAtProjectRoot) ? StorageLocation.Project : StorageLocation.Appdata;
	}

	/// <summary>
	/// Returns an empty string when no path can be built, and callers treat length 0 as "do not
	/// read or write". The call can also move the file as a side effect.
	/// </summary>
	private string GetStoragePath(Project project) {
		if (project == null) {
			return string.Empty;
		}
		var fullName = string.Empty;
		try {
			fullName = project.FullName;
		} catch {
		}
		var projectRootPath = string.Empty;
		if (fullName.Length > 0) {
			projectRootPath = $"{fullName}.vs10x";
		}
		var appDataPath = string.Empty;
		var guid = GetProjectGuid(project);
		var folder = string.Format("{0}\\SyvoRix\\VS10x\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
		if (guid.Length > 0 && folder.Length > 0) {
			if (!Directory.Exists(folder)) {
				try {
					Directory.CreateDirectory(folder);
					// If the folder cannot be created, the application-data path stays empty.
					appDataPath = $"{folder}{guid}.vs10x";
				} catch {
				}
			} else {
				appDataPath = $"{folder}{guid}.vs10x";
			}
		}
		if (GetStorageLocation() == StorageLocation.Appdata) {
			// if file at project root exists, move it to %appdata%
			if (File.Exists(projectRootPath)) {
				MigrateFile(project, StorageLocation.Appdata);
			}
			return appDataPath;
		}
		// else if file from %appdata% exists, move it to project root
		if (File.Exists(appDataPath)) {
			MigrateFile(project, StorageLocation.Project);
		}
		return projectRootPath;
	}

	private string GetProjectGuid(Project project) {
		try {
			var fullName = string.Empty;
			try {
				fullName = project.FullName;
			} catch {
				fullName = string.Empty;
			}
			if (fullName.Length > 0) {
				var solution = PackageServices.GetServiceProvider().GetService(typeof(SVsSolution)) as IVsSolution;
				if (solution != null) {
					IVsHierarchy hierarchy = null;
					solution.GetProjectOfUniqueName(fullName, out hierarchy);
					if (hierarchy != null) {
						Guid guid = Guid.Empty;
						hierarchy.GetGuidProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectIDGuid, out guid);
						if (guid != Guid.Empty) {
							// Uses the hyphenated "D" form, upper-cased, so one project always
							// maps to the same file name.
							return guid.ToString("D").ToUpper();
						}
					}
				}
			}
		} catch (System.Exception ex) {
			DebugLog.LogException("Exception in _GetProjectGuid", ex);
		}
		// Returned when the project has no file path, the solution service or hierarchy is
		// missing, or the GUID is empty. An empty GUID leaves no application-data path.
		return string.Empty;
	}

	#endregion
}
