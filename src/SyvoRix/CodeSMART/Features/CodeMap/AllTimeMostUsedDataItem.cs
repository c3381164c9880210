/*
 * Stores how often a code map item, identified by path plus parameter list, has been used, in a
 * form that can be serialized with data contracts.
 */
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	/// <summary>
	/// Warning: class gets deserialized - change with care!
	/// </summary>
	[DataContract]
	class AllTimeMostUsedDataItem : DataItemBase {

		/// <summary>
		/// A new entry starts at zero uses. The second constructor restores a saved count.
		/// </summary>
		public AllTimeMostUsedDataItem(string codeMapItemPath, string parameterList) {
			this.CodeMapItemPath = codeMapItemPath;
			this.ParameterList = parameterList;
			this.UsageCount = 0;
		}

		public AllTimeMostUsedDataItem(string codeMapItemPath, string parameterList, int usageCount) {
			this.CodeMapItemPath = codeMapItemPath;
			this.ParameterList = parameterList;
			this.UsageCount = usageCount;
		}

		#region properties
		[DataMember]
		public string CodeMapItemPath { get; set; }

		[DataMember]
		public string ParameterList { get; set; }

		/// <summary>
		/// The usage count is kept as an int, so the caller decides when to increment it.
		/// </summary>
		[DataMember]
		public int UsageCount { get; set; }
		#endregion
	}
}
