/*
 * Records a code map item for the workbench in serializable form. The constructor copies the
 * item's display text, workbench path, project identifiers, image source, title extras, visibility
 * and language into plain data-contract properties.
 */
#region

using System.Runtime.Serialization;
using App.CodeMap;

#endregion

namespace SyvoRix.CodeSMART.Features.CodeMap.Workbench
{
    [DataContract]
    internal class WorkbenchDataItem
    {
        /// <summary>
        /// Every value is read from the item, so a null item throws here.
        /// </summary>
        internal WorkbenchDataItem(CodeMapItem item)
        {
            ItemName = item.Text;
            ItemPath = item.WorkbenchItemPath;
            ProjectFullName = item.WorkbenchProjectFullName;
            ProjectItemFileName = item.WorkbenchProjectItemFileName;
            ImageSource = item.ImageSource;
            AdditionalTitleInfo = item.AdditionalTitleInfo;
            AdditionalTitleInfo2 = item.AdditionalTitleInfo2;
            // Language is stored as the enum's integer value, so the serialized record holds a
            // number, not a name.
            Language = (int)item.Language;
            IsPublic = item.IsPublic;
        }

        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public string ItemPath { get; set; }

        [DataMember]
        public string ProjectFullName { get; set; }

        [DataMember]
        public string ProjectItemFileName { get; set; }

        [DataMember]
        public string ImageSource { get; set; }

        [DataMember]
        public string AdditionalTitleInfo { get; set; }

        [DataMember]
        public string  AdditionalTitleInfo2 { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        [DataMember]
        public int Language { get; set; }
    }
}
