/*
 * Helpers over the EnvDTE automation model, plus two tool-window commands. ProjectItemHelper lists
 * every project in the solution, descending into solution folders, and searches their items
 * depth-first for a file path. It also derives names, folder paths and project GUIDs from items
 * and projects. Most automation reads are wrapped in try/catch, so a failing read yields null, an
 * empty value or a skipped step instead of an exception. Of the commands, one clears the current
 * result set and its markers, and the other moves to the next tab.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;

internal sealed class ResetToolWindow : ContextualCommandBase
{
	public ResetToolWindow(SuperFindPackage package) : base(package, 12803, true, false, true)
	{
	}

	protected override void ExecuteCommand(EventArgs e)
	{
		base.ExecuteCommand(e);
		try
		{
			GetHost().GetToolWindow().DisconnectWindowEvents();
			// Clears only the result collection at the tool window's current index; other result
			// sets stay as they were.
			GetHost().ResultCollections()[GetHost().GetToolWindow().GetCurrentIndex()].Clear();
			GetHost().GetSecondaryData().ClearMarkers();
			GetHost().SetStatusText(null, 0);
			GetHost().SelectItem(null);
			PackageServices.RefreshCommands();
		}
		catch (Exception exception)
		{
			DebugLog.LogException(exception);
		}
	}
}

internal sealed class EmptyEventArgs2 : EventArgs
{
	public EmptyEventArgs2()
	{
	}
}

internal sealed class ResultsNextTabCommand : ContextualCommandBase
{
	public ResultsNextTabCommand(SuperFindPackage package) : base(package, 12826, false, false, false)
	{
	}

	protected override void UpdateEnabledState()
	{
		base.UpdateEnabledState();
		try
		{
			// With no host or tool window the command stays visible; otherwise it is visible while
			// the selected index is below the maximum result-set count.
			if (GetHost() == null || GetHost().GetToolWindow() == null)
			{
				Visible = true;
			}
			else
			{
				Visible = GetHost().GetToolWindow().GetSelectedIndex() < GetHost().GetToolWindow().GetMaxResultSetCount();
			}
		}
		catch (Exception e)
		{
			DebugLog.LogException(e);
		}
	}

	protected override void ExecuteCommand(EventArgs e)
	{
		base.ExecuteCommand(e);
		try
		{
			ToolWindow toolWindow = GetHost().GetToolWindow();
			int index = toolWindow.GetSelectedIndex();
			// With a selected index of 2, the selection becomes 3 and SetActiveTab receives 2.
			toolWindow.SetSelectedIndex(index + 1);
			GetHost().GetToolWindow().SetActiveTab(GetHost().GetToolWindow().GetSelectedIndex() - 1);
			PackageServices.RefreshCommands();
		}
		catch (Exception exception)
		{
			DebugLog.LogException(exception);
		}
	}
}

internal sealed class DefaultOptionsPage : ValueHolder<ResultTreeItem, App.CodeMap.SearchResultItem>
{
	public DefaultOptionsPage()
	{
	}
}

internal static class ProjectItemHelper
{
	/// <summary>
	/// Each lock serialises one kind of COM read: file names here, and item names in GetItemPath.
	/// </summary>
	private static object fileNameLock = new object();
	private static object itemNameLock = new object();

	public static string GetFileName(EnvDTE.ProjectItem item)
	{
		string result = null;
		lock (fileNameLock)
		{
			try
			{
				// Any exception is swallowed and the result stays null, which GetFileExtension
				// turns into an empty string.
				result = item.get_FileNames(0);
			}
			catch
			{
			}
		}
		return result;
	}

	public static string GetFileExtension(EnvDTE.ProjectItem item)
	{
		string fileName = GetFileName(item);
		if (fileName == null)
		{
			return string.Empty;
		}
		return TextHelpers.GetLastSegment(fileName);
	}

	/// <summary>
	/// Builds the backslash-joined names of the item's ancestor folders, outermost first, by
	/// following Collection.Parent until it reaches a Project; the item's own name and the fileName
	/// text are not part of the result. For an item in folder A and subfolder B the result is A\B.
	/// An item directly under the project gives an empty string, and a chain ending in neither a
	/// ProjectItem nor a Project gives null.
	/// </summary>
	internal static string GetItemPath(EnvDTE.ProjectItem item, string fileName)
	{
		if (item == null || fileName == null || fileName.Length == 0)
		{
			return null;
		}
		object parent = null;
		try
		{
			parent = item.Collection.Parent;
		}
		catch
		{
		}
		EnvDTE.Project project = null;
		StringBuilder path = new StringBuilder();
		while (project == null)
		{
			EnvDTE.ProjectItem parentItem = null;
			try
			{
				parentItem = parent as EnvDTE.ProjectItem;
			}
			catch
			{
			}
			if (parentItem != null)
			{
				item = parentItem;
				string name = string.Empty;
				lock (itemNameLock)
				{
					try
					{
						name = item.Name;
					}
					catch
					{
					}
				}
				if (path.Length == 0)
				{
					path.Append(name);
				}
				else
				{
					path.Insert(0, "\\");
					path.Insert(0, name);
				}
				try
				{
					parent = item.Collection.Parent;
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					project = parent as EnvDTE.Project;
				}
				catch
				{
				}
				if (project == null)
				{
					return null;
				}
			}
		}
		return path.ToString();
	}

	public static bool IsWebFile(EnvDTE.ProjectItem item)
	{
		string extension = GetFileExtension(item).ToLower();
		return new List<string>
		{
			"asax",
			"ascx",
			"asmx",
			"aspx",
			"ashx",
			"master"
		}.Contains(extension);
	}

	public static List<EnvDTE.Project> GetAllProjects()
	{
		List<EnvDTE.Project> projects = new List<EnvDTE.Project>();
		if (PackageServices.GetDte().Solution != null)
		{
			foreach (object project in PackageServices.GetDte().Solution.Projects)
			{
				CollectProject((EnvDTE.Project)project, projects);
			}
		}
		return projects;
	}

	private static void CollectProject(EnvDTE.Project project, List<EnvDTE.Project> projects)
	{
		// Solution folders are not added themselves; their nested projects are collected
		// recursively through CollectSolutionFolderProjects.
		if (project.Kind == EnvDTE80.ProjectKinds.vsProjectKindSolutionFolder)
		{
			CollectSolutionFolderProjects(project, projects);
			return;
		}
		try
		{
			projects.Add(project);
		}
		catch
		{
		}
	}

	private static void CollectSolutionFolderProjects(EnvDTE.Project folder, List<EnvDTE.Project> projects)
	{
		foreach (object projectItem in folder.ProjectItems)
		{
			// Items of a solution folder whose Object is not a Project are skipped.
			EnvDTE.Project project = ((EnvDTE.ProjectItem)projectItem).Object as EnvDTE.Project;
			if (project != null)
			{
				CollectProject(project, projects);
			}
		}
	}

	public static EnvDTE.ProjectItem FindProjectItem(string filePath)
	{
		if (string.IsNullOrEmpty(filePath))
		{
			return null;
		}
		foreach (EnvDTE.Project project in GetAllProjects())
		{
			string projectFile = string.Empty;
			try
			{
				projectFile = project.FullName;
			}
			catch
			{
			}
			// Shared projects ending in .shproj are not searched, but a project whose FullName
			// cannot be read is searched anyway. The first match in solution order wins.
			if (!projectFile.ToLower().EndsWith(".shproj"))
			{
				EnvDTE.ProjectItem projectItem = FindProjectItem(project.ProjectItems, filePath);
				if (projectItem != null)
				{
					return projectItem;
				}
			}
		}
		return null;
	}

	public static EnvDTE.ProjectItem FindProjectItemForBuffer(ITextBuffer buffer)
	{
		return FindProjectItem(TextViewHelpers.GetFilePath(buffer));
	}

	private static EnvDTE.ProjectItem FindProjectItem(EnvDTE.ProjectItems items, string filePath)
	{
		if (items == null)
		{
			return null;
		}
		foreach (EnvDTE.ProjectItem item in items)
		{
			string kind = string.Empty;
			try
			{
				kind = item.Kind;
			}
			catch
			{
			}
			// Only physical files are compared, against each of their file names, using a
			// case-insensitive current-culture comparison; children are searched for every kind,
			// including an item whose Kind could not be read.
			if (kind.Equals(EnvDTE.Constants.vsProjectItemKindPhysicalFile))
			{
				for (short i = 0; i < item.FileCount; i++)
				{
					string fileName = string.Empty;
					try
					{
						fileName = item.get_FileNames(i);
					}
					catch
					{
					}
					if (fileName != null && fileName.Equals(filePath, StringComparison.CurrentCultureIgnoreCase))
					{
						return item;
					}
				}
			}
			if (item.ProjectItems != null)
			{
				EnvDTE.ProjectItem projectItem = FindProjectItem(item.ProjectItems, filePath);
				if (projectItem != null)
				{
					return projectItem;
				}
			}
		}
		return null;
	}

	public static string GetRelativeFileName(EnvDTE.ProjectItem item)
	{
		if (item == null)
		{
			return null;
		}
		string result = null;
		try
		{
			string fileName = item.get_FileNames(0);
			// Cuts the file name after the length of the project's directory prefix. For project
			// C:\p\a.csproj, whose last backslash is at 4, and file C:\p\src\x.cs, the result is
			// src\x.cs. Any exception leaves the result null.
			int index = item.ContainingProject.FullName.LastIndexOf('\\');
			result = fileName.Substring(index + 1);
		}
		catch
		{
		}
		return result;
	}

	public static Guid GetProjectGuid(EnvDTE.Project project)
	{
		Guid guid = Guid.Empty;
		IVsHierarchy hierarchy;
		(PackageServices.GetServiceProvider().GetService(typeof(SVsSolution)) as IVsSolution).GetProjectOfUniqueName(project.FullName, out hierarchy);
		if (hierarchy != null)
		{
			hierarchy.GetGuidProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectIDGuid, out guid);
		}
		return guid;
	}

	public static string GetProjectGuidString(EnvDTE.Project project)
	{
		Guid guid = GetProjectGuid(project);
		// Guid.Empty maps to an empty string; other GUIDs use the default hyphenated format in
		// lower case.
		if (!(guid == Guid.Empty))
		{
			return guid.ToString().ToLower();
		}
		return string.Empty;
	}
}
