/*
 * Marks a code map item, keyed by path and parameter list, as a favorite, with a flag and a sync
 * setting, for data contract serialization.
 */
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	[DataContract]
	class FavoriteDataItem : DataItemBase {

		/// <summary>
		/// The short form sets the flag to Flags._None. SyncInCode keeps its default, false.
		/// </summary>
		public FavoriteDataItem(string codeMapItemPath, string parameterList) {
			this.CodeMapItemPath = codeMapItemPath;
			this.ParameterList = parameterList;
			this.Flag = Flags._None;
		}

		public FavoriteDataItem(string codeMapItemPath, string parameterList, Flags flag, bool syncInCode) {
			this.CodeMapItemPath = codeMapItemPath;
			this.ParameterList = parameterList;
			this.Flag = flag;
			this.SyncInCode = syncInCode;
		}

		#region properties
		[DataMember]
		public string CodeMapItemPath { get; set; }

		[DataMember]
		public string ParameterList { get; set; }

		[DataMember]
		public Flags Flag { get; set; }

		[DataMember]
		public bool SyncInCode { get; set; }
		#endregion
	}
}
