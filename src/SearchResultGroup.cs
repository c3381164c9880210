using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

/// <summary>
/// Base class to handle the search results of one file.
/// </summary>
/// <typeparam name="T"></typeparam>
abstract class SearchResultGroup<T> : ResultItemBase where T : SearchResultBase
{
    /// <summary>
    /// Project item file.
    /// </summary>
    private EnvDTE.ProjectItem file;

    /// <summary>
    /// Project item file name.
    /// </summary>
    private string fileName;

    /// <summary>
    /// Display the file location (folder, project.)
    /// </summary>
    private string location = string.Empty;

    /// <summary>
    /// Display the file name.
    /// </summary>
    private string name = string.Empty;

    /// <summary>
    /// Display the match count for this file.
    /// </summary>
    private string matchCount = string.Empty;

    /// <summary>
    /// Display the lines for this file.
    /// </summary>
    private ObservableCollection<T> hits = new ObservableCollection<T>();

    /// <summary>
    /// Default CodeSMART component icon.
    /// </summary>
    private string componentIcon = @"..\..\..\..\..\Graphics\ProjectSystem\component-xyz.ico";

    /// <summary>
    /// Expand/collapse icon.
    /// </summary>
    private string expandCollapseIcon = string.Empty;

    /// <summary>
    /// Ctor.  
    /// </summary>
    /// <param name="item">Project item.</param>
    /// <param name="itemFileName">Project item file name.</param>
    public SearchResultGroup(EnvDTE.ProjectItem item, string itemFileName)
    {
        // The default icon path holds the placeholder xyz, which is replaced by the extension only
        // for the listed file types, for example a.cs gives component-cs.ico.
        ProjectItem = item;
        ProjectItemFileName = itemFileName;

        // Extension.
        ComponentName = System.IO.Path.GetFileName(itemFileName);
        if (ComponentName != null && ComponentName.Length > 0)
        {
            int dotIndex = ComponentName.LastIndexOf('.');
            if (dotIndex > -1)
            {
                string extension = ComponentName.Substring(dotIndex + 1).ToLower();
                if (new string[] { "cs", "vb", "cpp", "h", "txt", "xaml", "xml", "html", "htm", "fs" }.Contains(extension))
                {
                    ImageSourceComponent = ImageSourceComponent.Replace("xyz", extension);
                }
            }
        }

        // Folder path within the project.
        var sb = new StringBuilder();
        var projectItem = item;
        try
        {
            // Walks up parent items until reaching the project, building the folder path front to
            // back, for example Src\Core\ for a file in Core under Src.
            while (projectItem != null && projectItem.Collection.Parent != item.ContainingProject)
            {
                projectItem = projectItem.Collection.Parent as EnvDTE.ProjectItem;
                if (projectItem != null)
                {
                    if (sb.Length > 0)
                    {
                        // Separator.
                        sb.Insert(0, '\\');
                    }
                    sb.Insert(0, projectItem.Name);
                }
            }
            if (sb.Length > 0)
            {
                // Final separator.
                sb.Append('\\');
            }
        }
        catch
        {
        }

        // Show the project name when there is more than one project. A file outside any project
        // (such as an open miscellaneous file) has none to show.
        bool manyProjects = false;
        try
        {
            manyProjects = item.ContainingProject.Collection.Count > 1;
        }
        catch
        {
        }
        if (manyProjects)
        {
            // Get project name to the left of the item.
            var projectName = string.Empty;
            try
            {
                projectName = item.ContainingProject.Name;
            }
            catch
            {
            }
            if (projectName.Length > 0)
            {
                sb.Insert(0, " # ");
                // Insert multi-project marker.
                sb.Insert(0, projectName);
            }
        }

        // Final item location.
        if (sb.Length > 0)
        {
            ProjectItemLocation = sb.ToString();
        }

        IsCollapsible = true;
    }

    /// <summary>
    /// Get/set the project item file.
    /// </summary>
    public EnvDTE.ProjectItem ProjectItem
    {
        get
        {
            return file;
        }
        set
        {
            file = value;
        }
    }

    /// <summary>
    /// Get/set the project item name.
    /// </summary>
    public string ProjectItemFileName
    {
        get
        {
            return fileName;
        }
        set
        {
            fileName = value;
        }
    }

    /// <summary>
    /// Location (folder, project.)
    /// </summary>
    public string ProjectItemLocation
    {
        get
        {
            return location;
        }
        set
        {
            location = value;
            RaisePropertyChanged("ProjectItemLocation");
        }
    }

    /// <summary>
    /// File name.
    /// </summary>
    public string ComponentName
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
            RaisePropertyChanged("ComponentName");
        }
    }

    /// <summary>
    /// Get/set match count for the file.
    /// </summary>
    public string MatchCount
    {
        get
        {
            return matchCount;
        }
        set
        {
            matchCount = value;
            RaisePropertyChanged("MatchCount");
        }
    }

    /// <summary>
    /// Get/set Lines in the file.
    /// </summary>
    public ObservableCollection<T> Items
    {
        get
        {
            return hits;
        }
        set
        {
            hits = value;
            RaisePropertyChanged("Items");
        }
    }

    /// <summary>
    /// Get/set component icon.
    /// </summary>        
    public string ImageSourceComponent
    {
        get
        {
            return componentIcon;
        }
        set
        {
            componentIcon = value;
            RaisePropertyChanged("ImageSourceComponent");
        }
    }

    /// <summary>
    /// Get/set Expand/Collapse icon.
    /// </summary>
    public string ImageSourceExpandCollapse
    {
        get
        {
            return expandCollapseIcon;
        }
        set
        {
            expandCollapseIcon = value;
            RaisePropertyChanged("ImageSourceExpandCollapse");
        }
    }

    /// <summary>
    /// Link visible results that lie close enough to share context lines.
    /// </summary>
    internal void LinkAdjacentResults()
    {
        // Context flags are first reset on every item, visible or not, then only visible items are
        // linked, so hidden items never join a link.
        if (Items == null || Items.Count == 0)
        {
            return;
        }
        List<T> activeList = new List<T>();
        int count;
        for (count = 0; count < Items.Count - 1; count++)
        {
            // Current.
            var currentItem = Items[count];
            // Next.
            var nextItem = Items[count + 1];
            currentItem.UpdateContextFlags();
            currentItem.IsLinkedWithResultBelow = false;
            nextItem.IsLinkedWithResultAbove = false;
            if (!currentItem.IsFilteredOut && !currentItem.IsFilteredOutIndividually)
            {
                // Keep track of visible lines only, because they are the only lines
                // that need consideration for showing context lines.
                activeList.Add(currentItem);
            }
        }
        // Last item.
        var lastItem = Items[Items.Count - 1];
        lastItem.UpdateContextFlags();
        if (!lastItem.IsFilteredOut && !lastItem.IsFilteredOutIndividually)
        {
            activeList.Add(lastItem);
        }

        // Link each visible result with the next one when they are close,
        // and drop the context lines they share.
        int alpha;
        for (alpha = 0; alpha < activeList.Count - 1; alpha++)
        {
            // Current.
            var item = activeList[alpha];
            // Next visible one of this file.
            var itemNext = activeList[alpha + 1];
            // Distance between the two.
            var distance = itemNext.MatchLineNumber - item.MatchLineNumber;
            // Results up to five lines apart are linked, so their context blocks merge into one
            // run.
            if (distance <= 5)
            {
                item.IsLinkedWithResultBelow = true;
                itemNext.IsLinkedWithResultAbove = true;
                if (distance <= 4)
                {
                    item.HasContextLineBelow2 = false;
                    if (distance <= 3)
                    {
                        itemNext.HasContextLineAbove2 = false;
                        if (distance <= 2)
                        {
                            item.HasContextLineBelow = false;
                            if (distance <= 1)
                            {
                                itemNext.HasContextLineAbove = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
