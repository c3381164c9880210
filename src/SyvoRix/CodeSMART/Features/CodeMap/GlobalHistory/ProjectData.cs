/*
 * Holds one project's global history, mapping each project item's file name to its
 * ProjectItemData, for data contract serialization. Initialize or ValidateAtLoad must run before
 * lookups or enumeration, so that the dictionary exists. Walk writes the whole map to the debug
 * log. A missing item, or a failure during lookup, gives null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EnvDTE;

namespace SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory {
	[DataContract]
	class ProjectData : ProjectDataBase {
		public ProjectData() { }

		[DataMember]
		public string ProjectName { get; set; }

		/// <summary>
		/// Key is the project item's file name
		/// </summary>
		[DataMember]
		public Dictionary<string, ProjectItemData> ProjectGlobalHistoryData { get; set; }

		/// <summary>
		/// Any earlier history is replaced with an empty dictionary. If reading project.Name
		/// throws, the exception is logged and the dictionary is not created.
		/// </summary>
		public void Initialize(Project project) {
			try {
				this.ProjectName = project.Name;
				this.ProjectGlobalHistoryData = new Dictionary<string, ProjectItemData>();
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		/// <summary>
		/// Deserialization does not run constructors, and a loaded record may have no dictionary.
		/// This step makes sure one exists before use.
		/// </summary>
		public void ValidateAtLoad() {
			try {
				if (this.ProjectGlobalHistoryData == null) {
					this.ProjectGlobalHistoryData = new Dictionary<string, ProjectItemData>();
				}
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		public void Walk() {
			if (this.ProjectGlobalHistoryData == null) {
				DebugLog.LogMessage("Null ProjectGlobalHistoryData");
				return;
			}

			DebugLog.LogMessage("Dumping project global history data...");

			foreach (var item in this.ProjectGlobalHistoryData) {
				DebugLog.LogConditionalFormat(true, "key: {0}", new object[] { item.Key });
				// Each entry's DataItems must not be null, or this loop throws, and Walk does not
				// catch it.
				foreach (var item2 in item.Value.DataItems) {
					DebugLog.LogConditionalFormat(true, "     item path: {0}", new object[] { item2.ItemPath });
				}
			}
		}

		/// <summary>
		/// Returns null for a null item, an unknown file name, or any exception, which is logged.
		/// </summary>
		public ProjectItemData GetProjectItemGlobalHistoryData(ProjectItem projectItem) {
			try {
				if (projectItem == null) {
					return null;
				}

				ProjectItemData projectItemStore;
				// The key is the item's first file name. Items with several files are found only
				// by that first one.
				if (this.ProjectGlobalHistoryData.TryGetValue(projectItem.FileNames[0], out projectItemStore)) {
					return projectItemStore;
				}
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}

			return null;
		}

		/// <summary>
		/// All project item datas, across all project items. 
		/// </summary>
		public IEnumerable<ProjectItemData> ProjectItemStores {
			get {
				// Returns the dictionary's live value collection, with no copy made. It throws if
				// the dictionary was never created.
				return this.ProjectGlobalHistoryData.Values;
			}
		}
	}
}
