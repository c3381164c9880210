/*
 * Two data-contract records with identical members, each holding a code map item path, a parameter
 * list, a history level, a line and character position and a time stamp. Each constructor copies
 * its six arguments straight into the serialized properties. ProjectData keeps each of these types
 * in its own dictionary of per-file lists, and its history getter returns HistoryDataItem2
 * entries.
 */
using System;
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [DataContract]
  internal class HistoryDataItem2 : DataItemBase {
    /// <summary>
    /// The constructor takes historyLevel before line and ch, which is not the order the properties
    /// are declared in, so callers must pass the arguments positionally in this order.
    /// </summary>
    public HistoryDataItem2(
        string codeMapItemPath, string parameterList, int historyLevel, int line, int ch, DateTime historyTimeStamp) {
      CodeMapItemPath = codeMapItemPath;
      ParameterList = parameterList;
      HistoryLevel = historyLevel;
      Line = line;
      Char = ch;
      HistoryTimeStamp = historyTimeStamp;
    }

    [DataMember]
    public string CodeMapItemPath { get; set; }

    [DataMember]
    public string ParameterList { get; set; }

    [DataMember]
    public int Line { get; set; }

    [DataMember]
    public int Char { get; set; }

    [DataMember]
    public int HistoryLevel { get; set; }

    [DataMember]
    public DateTime HistoryTimeStamp { get; set; }
  }

  [DataContract]
  internal class HistoryDataItem : DataItemBase {
    public HistoryDataItem(
        string codeMapItemPath, string parameterList, int historyLevel, int line, int ch, DateTime historyTimeStamp) {
      CodeMapItemPath = codeMapItemPath;
      ParameterList = parameterList;
      HistoryLevel = historyLevel;
      Line = line;
      Char = ch;
      HistoryTimeStamp = historyTimeStamp;
    }

    [DataMember]
    public string CodeMapItemPath { get; set; }

    [DataMember]
    public string ParameterList { get; set; }

    [DataMember]
    public int Line { get; set; }

    [DataMember]
    public int Char { get; set; }

    [DataMember]
    public int HistoryLevel { get; set; }

    [DataMember]
    public DateTime HistoryTimeStamp { get; set; }
  }
}
