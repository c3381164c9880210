/*
 * Serializable record holding only a code map item path and parameter list, stored per source file
 * by ProjectData.
 */
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [DataContract]
  internal class MiniViewDataItem : DataItemBase {
    public MiniViewDataItem(string codeMapItemPath, string parameterList) {
      CodeMapItemPath = codeMapItemPath;
      ParameterList   = parameterList;
    }

    [DataMember]
    public string CodeMapItemPath { get; set; }

    [DataMember]
    public string ParameterList { get; set; }
  }
}
