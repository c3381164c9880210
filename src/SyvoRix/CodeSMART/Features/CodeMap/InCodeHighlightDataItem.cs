/*
 * Serializable record that pairs a code map item path and parameter list with a HighlightColor.
 * ProjectData stores these per source file, and ClearDataItems can filter them by the text after
 * the last '#' in the path.
 */
using SyvoRix.CodeSMART.Features.MethodBlockMarker.UI;
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [DataContract]
  internal class InCodeHighlightDataItem : DataItemBase {
    public InCodeHighlightDataItem(string codeMapItemPath, string parameterList, HighlightColor color) {
      CodeMapItemPath = codeMapItemPath;
      ParameterList   = parameterList;
      Color           = color;
    }

    [DataMember]
    public string CodeMapItemPath { get; set; }

    [DataMember]
    public string ParameterList { get; set; }

    [DataMember]
    public HighlightColor Color { get; set; }
  }
}
