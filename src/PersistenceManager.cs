/*
 * Stores per-project data in a SQL Server Compact database file that sits next to the project
 * file. GetDocumentData goes from a project item to its project, then to that project's data
 * context, its project row and finally its document row, creating and submitting any row that is
 * missing. Each step is cached in a dictionary keyed by the DTE object. ConnectSolutionEvents must
 * be called for project removal and rename to be handled. Only the context cache is cleared when a
 * project is removed or renamed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using SyvoRix.CodeSMART.Persistence;
using EnvDTE;

   internal sealed class PersistenceManager
   {
      SolutionEvents _solutionEvents;
      /// <summary>
      /// All three caches compare DTE objects as keys, so a lookup succeeds only for an object the
      /// dictionary accepts as equal to one seen before.
      /// </summary>
      readonly Dictionary<EnvDTE.Project, SdfDataContext> _dataContextByProject = new Dictionary<EnvDTE.Project, SdfDataContext>();
      readonly Dictionary<EnvDTE.Project, ProjectData> _projectDataByProject = new Dictionary<EnvDTE.Project, ProjectData>();
      readonly Dictionary<EnvDTE.ProjectItem, DocumentData> _documentDataByProjectItem = new Dictionary<EnvDTE.ProjectItem, DocumentData>();

      public SdfDataContext GetSdfContext(Project project)
      {
         // The troubleshooting setting turns persistence off, so no database is opened or created.
         if (project == null || SyvoRix.CodeSMART.Settings.Default.Troubleshooting_PersistenceOff)
         {
            return null;
         }

         SdfDataContext result = null;
         if (_dataContextByProject.TryGetValue(project, out result))
         {
            return result;
         }

         string fullPath = GetSdfFullPath(project);
         // The database file is the project path plus ".csdat", e.g. App.csproj gives
         // App.csproj.csdat; a missing file is taken to mean the schema must be created.
         result = new SdfDataContext(new SqlCeConnection(new SqlCeConnectionStringBuilder { DataSource = fullPath }.ConnectionString));
         if (!System.IO.File.Exists(fullPath))
         {
            // We assume if a file is not there, that the database isn't already created.
            result.CreateDatabase();
         }

         // The cache lookup above returns early for a known project, so this Add never meets a
         // duplicate key.
         _dataContextByProject.Add(project, result);

         return result;
      }

      public SdfDataContext GetSdfContextForItem(ProjectItem projectItem)
      {
         if (projectItem == null)
         {
            return null;
         }

         Project project = null;
         try
         {
            // ContainingProject can throw; the error is swallowed, and a null project makes
            // GetSdfContext return null.
            project = projectItem.ContainingProject;
         }
         catch
         {
         }

         return GetSdfContext(project);
      }

      private string GetSdfFullPath(Project project)
      {
         string projectFullPath = null;
         try
         {
            // If FullName throws, projectFullPath stays null, and concatenating null with ".csdat"
            // yields just ".csdat".
            projectFullPath = project.FullName;
         }
         catch
         {
         }

         return GetSdfFullPath(projectFullPath);
      }

      private string GetSdfFullPath(string projectFullPath)
      {
         return projectFullPath + ".csdat";
      }

      /// <summary>
      /// A removed project's connection is closed and a renamed project's database moves with it. The
      /// events object is kept in the field: DTE drops the handlers of an events object that is
      /// garbage collected.
      /// </summary>
      public void ConnectSolutionEvents(SolutionEvents solutionEvents)
      {
         _solutionEvents = solutionEvents;
         _solutionEvents.ProjectRemoved += Unreference;
         _solutionEvents.ProjectRenamed += Reconnect;
      }

      /// <summary>
      /// Closes the cached connection and drops it from the cache; a project with no cached context
      /// is a no-op.
      /// </summary>
      private void Unreference(Project project)
      {
         try
         {
            SdfDataContext dataContext = null;
            _dataContextByProject.TryGetValue(project, out dataContext);
            if (dataContext != null)
            {
               dataContext.Connection.Close();
               _dataContextByProject.Remove(project);
            }
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      /// <summary>
      /// Closes the connection before moving the file so that the file is not held open, then opens
      /// a context at the new path; a failed move is logged, and the next GetSdfContext creates a
      /// fresh database at the new path.
      /// </summary>
      private void Reconnect(Project project, string oldProjectFullPath)
      {
         try
         {
            Unreference(project);

            System.IO.File.Move(GetSdfFullPath(oldProjectFullPath), GetSdfFullPath(project));

            GetSdfContext(project);
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      /// <summary>
      /// Looks up the row whose GuidId equals the project's GUID string (a case-sensitive
      /// comparison), inserting and submitting a new row when none exists; with a null data
      /// context, it returns null and caches nothing.
      /// </summary>
      public ProjectData GetProjectData(Project project, SdfDataContext dataContext)
      {
         if (project == null)
         {
            return null;
         }

         ProjectData result = null;
         if (_projectDataByProject.TryGetValue(project, out result))
         {
            return result;
         }

         if (dataContext != null)
         {
            string currentProjectGuid = ProjectItemHelper.GetProjectGuidString(project);
            // Enumerating Projects reads the whole table and scans it in order, stopping at the
            // first match.
            foreach (ProjectData candidate in dataContext.Projects)
            {
               if (candidate.GuidId.Equals(currentProjectGuid))
               {
                  result = candidate;
                  break;
               }
            }

            if (result == null)
            {
               result = new ProjectData {GuidId = currentProjectGuid};
               dataContext.Projects.InsertOnSubmit(result);
               dataContext.SubmitChanges();
            }

            _projectDataByProject.Add(project, result);
         }

         return result;
      }

      public DocumentData GetDocumentData(ProjectItem projectItem)
      {
         if (projectItem == null)
         {
            return null;
         }

         {
            DocumentData result = null;
            if (_documentDataByProjectItem.TryGetValue(projectItem, out result))
            {
               return result;
            }
         }

         Project project = null;
         try
         {
            project = projectItem.ContainingProject;
         }
         catch
         {
         }

         if (project != null)
         {
            SdfDataContext dataContext = GetSdfContext(project);
            ProjectData projectData = GetProjectData(project, dataContext);
            if (projectData != null)
            {
               // The relative name is lowercased here and in the comparison, so matching ignores
               // case; e.g. Src\Foo.cs is stored and matched as src\foo.cs.
               string relativeFullName = ProjectItemHelper.GetRelativeFileName(projectItem).ToLower();
               DocumentData result = null;
               foreach (DocumentData candidate in dataContext.Documents)
               {
                  if (candidate.ProjectId == projectData.Id && candidate.RelativeFullName.ToLower().Equals(relativeFullName))
                  {
                     result = candidate;
                     break;
                  }
               }

               if (result == null)
               {
                  // The new row is submitted at once, so a later lookup of the same document finds
                  // it in the table.
                  result = new DocumentData {ProjectId = projectData.Id, RelativeFullName = relativeFullName};
                  dataContext.Documents.InsertOnSubmit(result);
                  dataContext.SubmitChanges();
               }
               _documentDataByProjectItem.Add(projectItem, result);

               return result;
            }
         }

         // Reached when the project can't be found or has no project data; nothing is cached, so
         // the lookup is retried on the next call.
         return null;
      }
   }
