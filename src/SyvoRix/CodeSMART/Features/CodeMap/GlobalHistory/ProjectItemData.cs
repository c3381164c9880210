/*
 * Holds the global history entries for one project item file, for data contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory {
	[DataContract]
	class ProjectItemData {
		public ProjectItemData(string projectItemFileName) {
			try {
				this.ProjectItemFileName = projectItemFileName;
				// Only this constructor creates the list. Deserialized instances depend on the
				// serialized data for it.
				this.DataItems = new List<GlobalHistoryDataItem>();
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		[DataMember]
		public string ProjectItemFileName { get; set; }

		[DataMember]
		public List<GlobalHistoryDataItem> DataItems { get; set; }
	}
}
