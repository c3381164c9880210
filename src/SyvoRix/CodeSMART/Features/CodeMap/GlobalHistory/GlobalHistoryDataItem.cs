/*
 * Stores one global history entry, copied from a RecentItem, in a form that can be serialized with
 * data contracts. The ImageSource setter cuts the stored value back to a base image name.
 * ProjectItemData keeps a list of these entries.
 */
using System;
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory {
	[DataContract]
    class GlobalHistoryDataItem {
		string _imageSource;

		/// <summary>
		/// ItemName is copied before ImageSource, so a failure in the ImageSource setter can put
		/// the item name in its log message.
		/// </summary>
		internal GlobalHistoryDataItem(RecentItem item) {
			this.ID = item.ID;
			this.ItemName = item.ItemName;
			this.ItemPath = item.ItemPath;
			this.ProjectFullName = item.ProjectFullName;
			this.ProjectItemFileName = item.ProjectItemFileName;
			this.ImageSource = item.ImageSource;
			this.TimeStamp = item.TimeStamp;
			this.IsPublic = item.IsPublic;
			this.IsPinned = item.IsPinned;
		}

		[DataMember]
		public string ID { get; set; }

		[DataMember]
		public string ItemName { get; set; }

		[DataMember]
		public string ItemPath { get; set; }

		[DataMember]
		public string ProjectFullName { get; set; }

		[DataMember]
		public string ProjectItemFileName { get; set; }

		[DataMember]
		public string ImageSource {
			get {
				return this._imageSource;
			}
			set {
				// The raw value is stored first, so it stays untrimmed if the search below throws,
				// for example on null.
				this._imageSource = value;

				try {
					// The "~vs11" marker comes before ".ico". For example, "class~vs11.png"
					// becomes "class" and "class.ico" becomes "class".
					var baseImagePath = value.IndexOf("~vs11");
					if (baseImagePath != -1) {
						this._imageSource = value.Substring(0, baseImagePath);
						return;
					}

					var someOtherBaseImagePath = value.IndexOf(".ico");
					if (someOtherBaseImagePath != -1) {
						this._imageSource = value.Substring(0, someOtherBaseImagePath);
					}
				} catch(Exception ex) {
					DebugLog.LogException(string.Format("Exception while setting ImageSource for {0}", this.ItemName), ex);
				}
			}
		}

		[DataMember]
		public DateTime TimeStamp { get; set; }

		[DataMember]
		public bool IsPublic { get; set; }

		[DataMember]
		public bool IsPinned { get; set; }
	}
}
