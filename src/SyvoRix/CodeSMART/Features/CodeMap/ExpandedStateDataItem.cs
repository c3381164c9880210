/*
 * Stores whether one code map item, keyed by path and parameter list, is expanded, in a form that
 * can be serialized with data contracts.
 */
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	[DataContract]
	class ExpandedStateDataItem : DataItemBase {

		public ExpandedStateDataItem(string codeMapItemPath, string parameterList, bool isExpanded) {
			this.CodeMapItemPath = codeMapItemPath;
			this.ParameterList = parameterList;
			this.IsExpanded = isExpanded;
		}

		#region properties
		[DataMember]
		public string CodeMapItemPath { get; set; }

		[DataMember]
		public string ParameterList { get; set; }

		[DataMember]
		public bool IsExpanded { get; set; }
		#endregion
	}
}
