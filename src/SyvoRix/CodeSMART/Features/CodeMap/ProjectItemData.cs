/*
 * Generic serializable container that ties one source file name to a list of data items of a
 * single kind, and ProjectData keeps one dictionary of these per item kind. The constructor starts
 * with an empty list, and ClearDataItems removes either every item or those whose path segment
 * after the last '#' contains the filter text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [DataContract]
  internal class ProjectItemData<T> where T : DataItemBase {
    [DataMember]
    public string ProjectItemFileName { get; set; }

    [DataMember]
    public List<T> DataItems { get; set; }

    public ProjectItemData(string projectItemFileName) {
      try {
        ProjectItemFileName = projectItemFileName;
        DataItems           = new List<T>();
      } catch (Exception exception) {
        DebugLog.LogException(exception);
      }
    }

    /// <summary>
    /// An empty filter clears everything; otherwise the match is a case-insensitive substring test
    /// on the text after the last '#', so the path A#B#Form1 with the filter form is removed while
    /// paths without '#' are kept. Matches are collected first and removed afterwards because
    /// changing a List inside foreach throws.
    /// </summary>
    public void ClearDataItems(string filter) {
      if (filter.Length == 0) {
        DataItems.Clear();
        return;
      }

      var deleteThese = new List<T>();

      foreach (var item in DataItems) {
        var i = item.CodeMapItemPath.LastIndexOf('#');
        if (i != -1) {
          var thePath = string.Empty;
          try {
            // When '#' is the last character, the segment is empty and cannot contain a non-empty
            // filter.
            thePath = item.CodeMapItemPath.Substring(i + 1);
          } catch{}
          if (thePath.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) != -1) {
            deleteThese.Add(item);
          }
        }
      }

      foreach (var item in deleteThese) {
        DataItems.Remove(item);
      }
    }
  }
}
