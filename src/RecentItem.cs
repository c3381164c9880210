using System;
using EnvDTE;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Noninvasive flavored entry for copied items history items. 
/// </summary>
internal sealed class RecentItem : NotifyPropertyChangedBase, IComparable<RecentItem>
{
  #region Internal fields

  private string id_;
  private string itemName_;
  private string itemPath_;
  private string itemPathDisplay_;
  /// <summary>
  /// Default icons are used until the caller assigns others.
  /// </summary>
  private string imgSource_ = "img\\xmethod.ico";
  private string imgSourceScope_ = "img\\xscope-public.ico";
  private bool isPublic_;
  private bool isPinned_;
  private bool isSeparator_;
  private bool isInfo_;
  private DateTime timeStamp_;
  private string projectFullName_;
  private string projectItemFileName_;
  private string projectItemFileNameDisplay_;

  #endregion
  #region Public properties

  /// <summary>
  /// Gets or sets the unique identifying string for this entry. 
  /// </summary>
  public string ID
  {
    get
    {
      return this.id_;
    }
    set
    {
      this.id_ = value;
    }
  }

  /// <summary>
  /// Gets or sets the name of the copied item.
  /// </summary>
  public string ItemName
  {
    get
    {
      return this.itemName_;
    }
    set
    {
      this.itemName_ = value;
      RaisePropertyChanged("ItemName");
    }
  }

  /// <summary>
  /// Gets or sets the item's full name (including hierarchy drill-down/containing element names). 
  /// </summary>
  public string ItemPath
  {
    get
    {
      return this.itemPath_;
    }
    set
    {
      // Setting ItemPath overwrites DisplayItemPath. Set any custom display text after the path.
      this.itemPath_ = value;
      this.DisplayItemPath = value;
      RaisePropertyChanged("ItemPath");
    }
  }

  /// <summary>
  /// Gets or sets the client display version of the item's full name (including hierarchy drill-down/containing element names). 
  /// </summary>
  public string DisplayItemPath
  {
    get
    {
      return this.itemPathDisplay_;
    }
    set
    {
      this.itemPathDisplay_ = value;
      RaisePropertyChanged("DisplayItemPath");
    }
  }

  /// <summary>
  /// Gets or sets the source for the item's image (icon). 
  /// </summary>
  public string ImageSource
  {
    get
    {
      return this.imgSource_;
    }
    set
    {
      this.imgSource_ = value;
      RaisePropertyChanged("ImageSource");
    }
  }

  /// <summary>
  /// Gets or sets the location for the item's image that provides visibility scope information.
  /// </summary>
  public string ImageSourceScope
  {
    get
    {
      return this.imgSourceScope_;
    }
    set
    {
      this.imgSourceScope_ = value;
      RaisePropertyChanged("ImageSourceScope");
    }
  }

  /// <summary>
  /// Gets or sets the visibility scope of the item. 
  /// </summary>
  public bool IsPublic
  {
    get
    {
      return this.isPublic_;
    }
    set
    {
      this.isPublic_ = value;
      RaisePropertyChanged("IsPublic");
    }
  }

  /// <summary>
  /// Gets or sets whether this entry is pinned to the history list (i.e., won't be automatically deleted when more history entries are created). 
  /// </summary>
  public bool IsPinned
  {
    get
    {
      return this.isPinned_;
    }
    set
    {
      this.isPinned_ = value;
      RaisePropertyChanged("IsPinned");
    }
  }

  /// <summary>
  /// Gets or sets whether this entry is a visual separator. 
  /// </summary>
  public bool IsSeparator
  {
    get
    {
      return this.isSeparator_;
    }
    set
    {
      this.isSeparator_ = value;
      RaisePropertyChanged("IsSeparator");
    }
  }

  /// <summary>
  /// Gets or sets whether this entry is an info entry. 
  /// </summary>
  public bool IsInfoItem
  {
    get
    {
      return this.isInfo_;
    }
    set
    {
      this.isInfo_ = value;
      RaisePropertyChanged("IsInfoItem");
    }
  }

  /// <summary>
  /// Gets or sets the time at which this item was added to the history collection. Only the time is meaningful: it is used to order the items in chronological order. 
  /// </summary>
  public DateTime TimeStamp
  {
    get
    {
      return this.timeStamp_;
    }
    // Unlike most properties, TimeStamp, ID and ProjectFullName raise no PropertyChanged.
    set
    {
      this.timeStamp_ = value;
    }
  }

  /// <summary>
  /// Gets or sets the full name of the project containing the code item that we want to paste into. 
  /// </summary>
  public string ProjectFullName
  {
    get
    {
      return this.projectFullName_;
    }
    set
    {
      this.projectFullName_ = value;
    }
  }

  /// <summary>
  /// Gets or sets the full name of the file containing the code item that we want to paste into. 
  /// </summary>
  public string ProjectItemFileName
  {
    get
    {
      return this.projectItemFileName_;
    }
    set
    {
      this.projectItemFileName_ = value;
      // Keeps only the file name, e.g. "C:\src\A.cs" gives "A.cs".
      this.DisplayProjectItemFileName = System.IO.Path.GetFileName(value);
    }
  }

  /// <summary>
  /// Gets or sets the short version of the file containing the code item that we want to paste into. 
  /// </summary>
  public string DisplayProjectItemFileName
  {
    get
    {
      return this.projectItemFileNameDisplay_;
    }
    set
    {
      this.projectItemFileNameDisplay_ = value;
      RaisePropertyChanged("DisplayProjectItemFileName");
    }
  }

  #endregion
  #region Construction

  public RecentItem(string id, string name, string path, string projectFullName, string projectItemFileName)
  {
    // Each setter raises its change notification here as well. TimeStamp is local time now, so
    // items created within one clock tick compare as equal.
    this.ID = id;
    this.ItemName = name;
    this.ItemPath = path;
    this.ProjectFullName = projectFullName;
    this.ProjectItemFileName = projectItemFileName;
    this.TimeStamp = System.DateTime.Now;
  }

  #endregion
  #region Public methods

  /// <summary>
  /// Orders pinned items first and unpinned items last, each group oldest first by TimeStamp. A
  /// separator goes after pinned items and before unpinned ones. other must not be null.
  /// </summary>
  public int CompareTo(RecentItem other)
  {
    // For sort function, to sort a collection of history entries.
    if (IsSeparator) 
    {
      return other.IsSeparator ? 0 : (other.IsPinned ? 1 : -1);
    }
    else if (other.IsSeparator) 
    {
      return IsPinned ? -1 : 1;
    }
    else if (IsPinned && !other.IsPinned) 
    {
      return -1;
    }
    else if (!IsPinned && other.IsPinned) 
    {
      return 1;
    }
    else if (TimeStamp < other.TimeStamp) 
    {
      return -1;
    }
    else if (TimeStamp == other.TimeStamp) 
    {
      return 0;
    }
    return 1;
  }

  public CodeModelElement GetCodeElement()
  {
    // Traverse tree of projects of current solution
    // Find project with full name same as this.ProjectFullName (we are doing this because ProjectItem(s) may not know their UniqueName, despite MSDN)
    // For that project, traverse tree of ProjectItem(s) to find one where FileNames(0) equals this.ProjectItemFileName
    // If found, find CodeElement with ID equal to this.ID and return it
    // Else return null
    Project destProject = null;
    foreach (Project solProject in ProjectItemHelper.GetAllProjects())
    {
      try
      {
        // Projects whose FullName throws are skipped. The match is exact and case-sensitive.
        if (solProject.FullName.Equals(this.ProjectFullName))
        {
          destProject = solProject;
          break;
        }
      }
      catch
      {
      }
    }

    // Returns null when no loaded project has the stored full name.
    if (destProject == null)
    {
      DebugLog.LogMessage("GetCodeElement, project is null, exiting");
      return null;
    }

    ProjectItem projItem = GetProjectItem(destProject.ProjectItems);
    if (projItem == null)
    {
      DebugLog.LogMessage("GetCodeElement, projectItem is null, exiting");
      return null;
    }
    // Opens the file in code view so that a text view exists for it. The code view must be open
    // before the view lookup below.
    if (!projItem.IsOpen[Constants.vsViewKindCode])
    {
      projItem.Open(Constants.vsViewKindCode);
    }
    // Returns null when the file has no text view or the view has no tracker.
    IWpfTextView wpfTextView = TextViewHelpers.GetWpfTextViewForItem(projItem);
    if (wpfTextView != null)
    {
      BufferMethodTracker tracker = ViewCacheAccessor.GetViewCache(wpfTextView);
      if (tracker != null)
      {
        // A file opened just now has not been parsed yet.
        tracker.SetParserFlag(true);
        return GetCodeElement(tracker);
      }
    }
    return null;
  }
  #endregion
  #region Private methods

  private ProjectItem GetProjectItem(ProjectItems projectItems)
  {
    foreach (ProjectItem projItem in projectItems)
    {
      string fileName = string.Empty;
      try
      {
        // If FileNames throws, the name stays empty and the search still descends into the item's
        // children.
        fileName = projItem.FileNames[0];
      }
      catch
      {
      }
      // Exact, case-sensitive comparison. The first match in depth-first order wins.
      if (fileName.Equals(this.ProjectItemFileName))
      {
        return projItem;
      }
      // For types inside files we need to do recursion
      var subProjectItems = projItem.ProjectItems;
      if (subProjectItems != null && subProjectItems.Count > 0)
      {
        var matchItem = GetProjectItem(subProjectItems);
        if (matchItem != null)
        {
          return matchItem;
        }
      }
    }
    return null;
  }

  private CodeModelElement GetCodeElement(BufferMethodTracker tracker)
  {
    // Every node is compared, C# members too. Each node's key from SymbolKeyFormatter must equal
    // ID exactly. With no match, the result is null.
    foreach (CodeModelElement element in tracker.GetAllNodes())
    {
      if (SymbolKeyFormatter.FormatKey(element).Equals(this.ID))
      {
        return element;
      }
    }
    return null;
  }

  #endregion
}
