/*
 * Holds one project's persisted code map state: a project name plus seven dictionaries, one per
 * kind of data item, each mapping a source file key to a ProjectItemData list. A new instance is
 * filled by Initialize, while a deserialized one goes through ValidateAtLoad so that any
 * dictionary missing from saved data becomes empty rather than null. The public getters all route
 * through _GetProjectItemTData, which turns a ProjectItem's full file name into a key relative to
 * the project folder and moves entries still stored under a full path to that relative key. Walk
 * logs the contents for debugging.
 */
using EnvDTE;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [DataContract]
  internal class ProjectData : ProjectDataBase {
    /// <summary>
    /// Folder of the containing project, with a trailing backslash. It is cached after the first
    /// successful lookup and is not a DataMember, so it is null again after deserialization and is
    /// recomputed on demand.
    /// </summary>
    private string _projectPath;

    public ProjectData() {
    }

    [DataMember]
    public string ProjectName { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<HistoryDataItem>> ProjectHistoryData { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<ExpandedStateDataItem>> ProjectExpandedStateData { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<FavoriteDataItem>> ProjectFavoriteData { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<MiniViewDataItem>> ProjectMiniViewData { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<InCodeHighlightDataItem>> ProjectInCodeHighlightData { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<AllTimeMostUsedDataItem>> ProjectAllTimeMostUsedData { get; set; }

    [DataMember]
    public Dictionary<string, ProjectItemData<HistoryDataItem2>> ProjectHistory2Data { get; set; }

    /// <summary>
    /// The project's full name is cut after its last backslash, e.g. C:\src\App\App.csproj gives
    /// C:\src\App\. If the name can't be read or has no backslash, the cache stays null and the
    /// next call tries again; once set, it is returned for every later item regardless of which
    /// project that item belongs to.
    /// </summary>
    public string GetProjectPath(ProjectItem projectItem) {
      if (_projectPath == null) {
        string s = null;

        // Any failure reading ContainingProject, including a null project, is swallowed and leaves
        // s null.
        try {
          // ReSharper disable once PossibleNullReferenceException
          s = projectItem.ContainingProject.FullName;
        } catch {
        }

        if (s != null) {
          var last = s.LastIndexOf("\\");
          if (last >= 0) {
            _projectPath = s.Substring(0, last + 1);
          }
        }
      }

      return _projectPath;
    }

    /// <summary>
    /// Replaces all seven dictionaries with empty ones, discarding any entries they held. If
    /// reading project.Name throws, for example on a null project, no dictionary is touched and the
    /// exception is only logged.
    /// </summary>
    public void Initialize(Project project) {
      try {
        ProjectName                = project.Name;
        ProjectHistoryData         = new Dictionary<string, ProjectItemData<HistoryDataItem>>();
        ProjectHistory2Data        = new Dictionary<string, ProjectItemData<HistoryDataItem2>>();
        ProjectFavoriteData        = new Dictionary<string, ProjectItemData<FavoriteDataItem>>();
        ProjectMiniViewData        = new Dictionary<string, ProjectItemData<MiniViewDataItem>>();
        ProjectExpandedStateData   = new Dictionary<string, ProjectItemData<ExpandedStateDataItem>>();
        ProjectInCodeHighlightData = new Dictionary<string, ProjectItemData<InCodeHighlightDataItem>>();
        ProjectAllTimeMostUsedData = new Dictionary<string, ProjectItemData<AllTimeMostUsedDataItem>>();
      } catch (Exception exception) {
        DebugLog.LogException(exception);
      }
    }

    /// <summary>
    /// Deserialization does not run the constructor, so members absent from older saved data arrive
    /// as null. Each dictionary that is null is replaced by an empty one, and loaded ones are kept
    /// as they are.
    /// </summary>
    public void ValidateAtLoad() {
      try {
        if (ProjectHistoryData == null) {
          ProjectHistoryData = new Dictionary<string, ProjectItemData<HistoryDataItem>>();
        }

        if (ProjectHistory2Data == null) {
          ProjectHistory2Data = new Dictionary<string, ProjectItemData<HistoryDataItem2>>();
        }

        if (ProjectFavoriteData == null) {
          ProjectFavoriteData = new Dictionary<string, ProjectItemData<FavoriteDataItem>>();
        }

        if (ProjectMiniViewData == null) {
          ProjectMiniViewData = new Dictionary<string, ProjectItemData<MiniViewDataItem>>();
        }

        if (ProjectExpandedStateData == null) {
          ProjectExpandedStateData = new Dictionary<string, ProjectItemData<ExpandedStateDataItem>>();
        }

        if (ProjectInCodeHighlightData == null) {
          ProjectInCodeHighlightData = new Dictionary<string, ProjectItemData<InCodeHighlightDataItem>>();
        }

        if (ProjectAllTimeMostUsedData == null) {
          ProjectAllTimeMostUsedData = new Dictionary<string, ProjectItemData<AllTimeMostUsedDataItem>>();
        }
      } catch (Exception exception) {
        DebugLog.LogException(exception);
      }
    }

    /// <summary>
    /// Logs the keys and item paths of six dictionaries; ProjectHistoryData is not dumped. The
    /// heading log level differs per section, and one exception, such as a null DataItems list,
    /// ends the whole dump after being logged.
    /// </summary>
    public void Walk() {
      try {
        if (ProjectHistory2Data == null) {
          DebugLog.LogMessage("Null ProjectHistory2Data");
        } else {
          DebugLog.LogMessageAt(LogLevel.Info, "Dumping project history 2 data...");

          foreach (var item in ProjectHistory2Data) {
            DebugLog.LogConditionalFormat(true, "key: {0}", item.Key);

            foreach (var dataItem in item.Value.DataItems) {
              DebugLog.LogConditionalFormat(true, "     item path: {0}", dataItem.CodeMapItemPath);
            }
          }
        }

        if (ProjectFavoriteData == null) {
          DebugLog.LogMessage("Null ProjectFavoriteData");
        } else {
          DebugLog.LogMessageAt(LogLevel.Warning, "Dumping project favorites data...");

          foreach (var item in ProjectFavoriteData) {
            DebugLog.LogConditionalFormat(true, "key: {0}", item.Key);

            foreach (var dataItem in item.Value.DataItems) {
              DebugLog.LogConditionalFormat(true, "     item path: {0}", dataItem.CodeMapItemPath);
            }
          }
        }

        if (ProjectMiniViewData == null) {
          DebugLog.LogMessage("Null ProjectMiniViewData");
        } else {
          DebugLog.LogMessageAt(LogLevel.Verbose, "Dumping project MiniViews data...");

          foreach (var item in ProjectMiniViewData) {
            DebugLog.LogConditionalFormat(true, "key: {0}", item.Key);

            foreach (var dataItem in item.Value.DataItems) {
              DebugLog.LogConditionalFormat(true, "     item path: {0}", dataItem.CodeMapItemPath);
            }
          }
        }

        if (ProjectExpandedStateData == null) {
          DebugLog.LogMessage("Null ProjectExpandedStateData");
        } else {
          DebugLog.LogMessageAt(LogLevel.Verbose, "Dumping project expanded state data...");

          foreach (var item in ProjectExpandedStateData) {
            DebugLog.LogConditionalFormat(true, "key: {0}", item.Key);

            foreach (var dataItem in item.Value.DataItems) {
              DebugLog.LogConditionalFormat(true, "     item path: {0}", dataItem.CodeMapItemPath);
            }
          }
        }

        if (ProjectInCodeHighlightData == null) {
          DebugLog.LogMessage("Null ProjectInCodeHighlightData");
        } else {
          DebugLog.LogMessageAt(LogLevel.Debug, "Dumping project in code highlighting data...");

          foreach (var item in ProjectInCodeHighlightData) {
            DebugLog.LogConditionalFormat(true, "key: {0}", item.Key);

            foreach (var dataItem in item.Value.DataItems) {
              DebugLog.LogConditionalFormat(true, "     item path: {0}", dataItem.CodeMapItemPath);
            }
          }
        }

        if (ProjectAllTimeMostUsedData == null) {
          DebugLog.LogMessage("Null ProjectAllTimeMostUsedData");
        } else {
          DebugLog.LogMessageAt(LogLevel.Verbose, "Dumping project all time most used data...");

          foreach (var item in ProjectAllTimeMostUsedData) {
            DebugLog.LogConditionalFormat(true, "key: {0}", item.Key);

            foreach (var dataItem in item.Value.DataItems) {
              DebugLog.LogConditionalFormat(true, "     item path: {0}", dataItem.CodeMapItemPath);
            }
          }
        }
      } catch (Exception exception) {
        DebugLog.LogException(exception);
      }
    }

    /// <summary>
    /// Never creates entries; it returns null when the item is null, has no readable file name, its
    /// key is not found, or the dictionary is null, in which case the resulting exception is
    /// logged. Example: with project path C:\src\App\ and file C:\src\App\Forms\Main.cs, the key is
    /// Forms\Main.cs.
    /// </summary>
    private ProjectItemData<T> _GetProjectItemTData<T>(
        ProjectItem projectItem, Dictionary<string, ProjectItemData<T>> projectTData) where T : DataItemBase {
      try {
        if (projectItem == null) {
          return null;
        }

        string fileName = null;

        try {
          // Any failure reading the first file name leaves fileName null, which ends the lookup.
          fileName = projectItem.FileNames[0];
        } catch {
        }

        if (fileName == null) {
          return null;
        }

        string filterBy;

        var projectPath = GetProjectPath(projectItem);
        // StartsWith here is case-sensitive, so a file whose path differs in letter case from the
        // project folder, or which lies outside it, keeps its full path as the key, and both
        // lookups then use the same key.
        if (projectPath != null && fileName.StartsWith(projectPath)) {
          filterBy = fileName.Substring(projectPath.Length);
        } else {
          filterBy = fileName;
        }


        ProjectItemData<T> projectItemData;
        if (projectTData.TryGetValue(filterBy, out projectItemData)) {
          return projectItemData;
        }

        // Migrates an entry saved under the full path to the relative key. Add cannot collide here
        // because the relative-key lookup above has just failed.
        if (projectTData.TryGetValue(fileName, out projectItemData)) {
          projectTData.Remove(fileName);
          projectTData.Add(filterBy, projectItemData);
          return projectItemData;
        }
      } catch (Exception exception) {
        DebugLog.LogException(exception);
      }

      return null;
    }

    /// <summary>
    /// Reads ProjectHistory2Data, so the history returned holds HistoryDataItem2 entries rather
    /// than HistoryDataItem ones.
    /// </summary>
    public ProjectItemData<HistoryDataItem2> GetProjectItemHistoryData(ProjectItem projectItem) {
      return _GetProjectItemTData(projectItem, ProjectHistory2Data);
    }

    public ProjectItemData<ExpandedStateDataItem> GetProjectItemExpandedStateData(ProjectItem projectItem) {
      return _GetProjectItemTData(projectItem, ProjectExpandedStateData);
    }

    public ProjectItemData<FavoriteDataItem> GetProjectItemFavoriteData(ProjectItem projectItem) {
      return _GetProjectItemTData(projectItem, ProjectFavoriteData);
    }

    public ProjectItemData<MiniViewDataItem> GetProjectItemMiniViewData(ProjectItem projectItem) {
      return _GetProjectItemTData(projectItem, ProjectMiniViewData);
    }

    public ProjectItemData<InCodeHighlightDataItem> GetProjectItemInCodeHighlightData(ProjectItem projectItem) {
      return _GetProjectItemTData(projectItem, ProjectInCodeHighlightData);
    }

    public ProjectItemData<AllTimeMostUsedDataItem> GetProjectItemAllTimeMostUsedData(ProjectItem projectItem) {
      return _GetProjectItemTData(projectItem, ProjectAllTimeMostUsedData);
    }
  }
}
