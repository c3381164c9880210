/*
 * Moves code map workbench items between a shared list and per-project entries in a ProjectStore.
 * AddProjectItems copies a project's stored items into the list, skipping names already there;
 * SyncProjectItems rebuilds the project's stored entries from the list items whose project full
 * name matches. Depth supplies the value passed to each new item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using App.CodeMap;

internal sealed class ProjectItemSync
{
  private readonly ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.Workbench.ProjectData> m_projectStore;
  private readonly List<CodeMapItem> m_workbenchItems;
  private int m_windowAlt_AbsoluteStart = 0;

  private ProjectItemSync()
  {
  }

  /// <summary>
  /// The caller's list object is kept, so items added here appear in it and items the caller adds
  /// are seen by SyncProjectItems.
  /// </summary>
  public ProjectItemSync(ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.Workbench.ProjectData> projectStore, ref List<CodeMapItem> workbenchItems)
  {
    this.m_projectStore = projectStore;
    this.m_workbenchItems = workbenchItems;
  }

  public int Depth()
  {
    return m_windowAlt_AbsoluteStart;
  }

  public void Depth(int value)
  {
    m_windowAlt_AbsoluteStart = value;
  }

  public void AddProjectItems(Project project)
  {
    if (this.m_projectStore == null)
      return;

    if (project == null)
      return;

    try
    {
      var projectData = this.m_projectStore.GetEntry(project);
      if (projectData == null)
        return;

      foreach (var item in projectData.DataItems)
      {
        // Matching is by name only, against items from every project, so a name already present
        // from another project is not added again.
        if (m_workbenchItems.Find(l => l.Text == item.ItemName) == null)
        {
          var outlineItem = new CodeMapItem(item.ItemName, null, null, null, (CodeContextKind)item.Language);
          outlineItem.ApplyWorkbenchData(item, project, this.Depth());
          m_workbenchItems.Add(outlineItem);
        }
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  public void SyncProjectItems(Project project)
  {
    if (this.m_projectStore == null)
      return;

    if (project == null)
      return;

    try
    {
      string projectFullName = string.Empty;
      // A FullName that throws leaves the name empty, which ends the sync.
      try
      {
        projectFullName = project.FullName;
      }
      catch { }

      if (projectFullName.Length == 0)
      {
        DebugLog.LogMessage("empty projectFullName");
        return;
      }

      var projectData = this.m_projectStore.GetEntry(project);
      if (projectData == null)
      {
        DebugLog.LogMessage("null projectData");
        return;
      }

      // Clearing first makes the stored entries mirror the matching list items instead of
      // accumulating copies.
      projectData.DataItems.Clear();

      foreach (var outlineItem in m_workbenchItems)
      {
        // m_workbenchItems contains item from all projects

        if (outlineItem.WorkbenchProjectFullName.Equals(projectFullName, StringComparison.CurrentCultureIgnoreCase))
          projectData.DataItems.Add(
            new SyvoRix.CodeSMART.Features.CodeMap.Workbench.WorkbenchDataItem(outlineItem)
          );
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
