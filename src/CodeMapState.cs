/*
 * Holds the state that the CodeMAP feature shares across its views: three per-project data stores,
 * the workbench shortcut list in Layout, the zoom level, the expanded flag, and events that carry
 * changes to subscribers. DTE solution events drive the stores. Every project loads when a
 * solution opens and saves before it closes, and single projects are handled as they are added,
 * removed or renamed. Workbench shortcuts live in Layout.Items while projects are open: they are
 * built from WorkbenchData on load, written back before each save, and each add or remove raises
 * Invalidated. The same object also builds the options pages, moves focus to a text view's map
 * margin and picks a font family.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using App.CodeMap;
using EnvDTE;
using Microsoft.VisualStudio.Text.Editor;

internal sealed class CodeMapState : ToolMenuHost
{
    /// <summary>
    /// Stays null when DTE could not be reached at construction; in that case no solution event
    /// calls the load or save handlers below.
    /// </summary>
    private EnvDTE.SolutionEvents _solutionEvents;

    /// <summary>
    /// Each store keeps its data in its own stream of the project's ".vs10x" file. The stores
    /// follow the solution: all projects load when a solution opens and save before it closes;
    /// an added project loads, a removed one saves.
    /// </summary>
    public CodeMapState()
        : base("CodeMAP", SyvoRix.CodeSMART.Features.CodeMap.Settings.Default, null)
    {
        CodeMapData = new ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.ProjectData>("CodeMapData");
        HistoryData = new ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory.ProjectData>("GlobalHistoryData");
        WorkbenchData = new ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.Workbench.ProjectData>("WorkbenchData");
        Layout = new ItemHolder();

        // Failures while reaching DTE or wiring the handlers are only logged, so the object is
        // still built, just without solution tracking.
        try
        {
            EnvDTE80.DTE2 dte = PackageServices.GetDte();
            if (dte != null)
            {
                // The events object is kept in a field: DTE drops the handlers of an events object
                // that is garbage collected.
                _solutionEvents = dte.Events.SolutionEvents;
                _solutionEvents.Opened += LoadAllProjects;
                _solutionEvents.BeforeClosing += SaveAllProjects;
                _solutionEvents.ProjectAdded += LoadProject;
                // Removing a project writes its workbench shortcuts into WorkbenchData and saves
                // its stores, the same steps SaveAllProjects takes for each project.
                _solutionEvents.ProjectRemoved += SaveProject;
                _solutionEvents.ProjectRenamed += OnProjectRenamed;

                // A solution already open when the package loads gets its data now.
                if (dte.Solution != null && dte.Solution.IsOpen)
                {
                    LoadAllProjects();
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #region ZoomLevel

    private double _zoomLevel;

    public double ZoomLevel
    {
        get { return _zoomLevel; }
        set { _zoomLevel = value; }
    }

    public event EventHandler<ZoomChangedEventArgs> ZoomChanged;

    /// <summary>
    /// Stores the zoom before raising ZoomChanged, so a handler that reads ZoomLevel sees the new
    /// value; the int widens to double here, e.g. 120 becomes 120.0, while the event args keep the
    /// int.
    /// </summary>
    public void OnZoomChanged(int zoom, CodeMapController controller)
    {
        ZoomLevel = zoom;

        // Copying the delegate to a local keeps the null check and the call on the same instance
        // even if a handler unsubscribes on another thread in between; each On method in this
        // class follows this pattern.
        EventHandler<ZoomChangedEventArgs> localEvent = ZoomChanged;
        if (localEvent != null)
        {
            localEvent(this, new ZoomChangedEventArgs(zoom, controller));
        }
    }

    #endregion

    #region SelectionChanged

    public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

    public void OnSelectionChanged(CodeMapItem item)
    {
        EventHandler<SelectionChangedEventArgs> local = SelectionChanged;
        if (local != null)
        {
            local(this, new SelectionChangedEventArgs(item));
        }
    }

    #endregion

    #region IsExpanded

    private bool _isExpanded;

    /// <summary>
    /// The setter is private, so only OnVisibilityChanged changes this flag, and it raises
    /// VisibilityChanged every time it does.
    /// </summary>
    public bool IsExpanded
    {
        get { return _isExpanded; }
        private set { _isExpanded = value; }
    }

    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    public void OnVisibilityChanged(bool isExpanded, CodeMapController controller)
    {
        IsExpanded = isExpanded;

        EventHandler<VisibilityChangedEventArgs> localEvent = VisibilityChanged;
        if (localEvent != null)
        {
            localEvent(this, new VisibilityChangedEventArgs(isExpanded, controller));
        }
    }

    #endregion

    #region Refreshed

    public event EventHandler Refreshed;

    public void OnRefreshed()
    {
        EventHandler local = Refreshed;
        if (local != null)
        {
            local(this, new EventArgs());
        }
    }

    #endregion

    #region ElementActivated

    public event EventHandler<ElementActivatedEventArgs> ElementActivated;

    public void OnElementActivated(CodeModelElement element)
    {
        EventHandler<ElementActivatedEventArgs> local = ElementActivated;
        if (local != null)
        {
            local(this, new ElementActivatedEventArgs(element));
        }
    }

    #endregion

    #region DataLoaded

    /// <summary>
    /// Raised through OnHistoryIndexSelected when the history settings page reports an index, which
    /// is passed on unchanged.
    /// </summary>
    internal event EventHandler<IndexEventArgs> DataLoaded;

    internal void OnDataLoaded(int index)
    {
        EventHandler<IndexEventArgs> local = DataLoaded;
        if (local != null)
        {
            local(this, new IndexEventArgs(index));
        }
    }

    #endregion

    #region Invalidated

    /// <summary>
    /// Raised after HistoryData loads but before WorkbenchData does, and again after each workbench
    /// shortcut is added or removed.
    /// </summary>
    internal event EventHandler<EventArgs> Invalidated;

    internal void OnInvalidated()
    {
        EventHandler<EventArgs> local = Invalidated;
        if (local != null)
        {
            local(this, new EventArgs());
        }
    }

    #endregion

    #region Project data

    /// <summary>
    /// Each store is created in the constructor with its own stream name; every load, save and
    /// rename handler below calls them in the order CodeMapData, HistoryData, WorkbenchData.
    /// </summary>
    public ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.ProjectData> CodeMapData { get; set; }

    public ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory.ProjectData> HistoryData { get; set; }

    public ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.Workbench.ProjectData> WorkbenchData { get; set; }

    /// <summary>
    /// Layout.Items holds the shortcuts of all open projects together: AddWorkbenchItems fills it,
    /// ChangeWorkbench edits it, FindWorkbenchItem searches it and SaveAllProjects empties it.
    /// </summary>
    public ItemHolder Layout { get; set; }

    #endregion

    #region Menu

    protected override void Initialize()
    {
        GetCommands().Add(new EditorCommandHandler(this));
    }

    /// <summary>
    /// Builds three option groups, Behavior, Contents and Visuals, and adds each group's pages in
    /// the listed order.
    /// </summary>
    internal override void BuildFeatureGroups()
    {
        FeatureGroup behavior = new FeatureGroup("Behavior");
        GetGroups().Add(behavior);
        behavior.Pages().Add(new CodeMapGeneralPage());
        behavior.Pages().Add(new HighlightOption());
        behavior.Pages().Add(new ExclusionsPage());
        // OnHistoryIndexSelected is handed to this page as a callback; that is how an index picked
        // on this page reaches DataLoaded subscribers.
        behavior.Pages().Add(new HistorySettingsPage(OnHistoryIndexSelected));
        behavior.Pages().Add(new ScrollMapOptionsPage());
        behavior.Pages().Add(new TrackingOptionsPage());
        behavior.Pages().Add(new PopupMenuOptionsPage());

        FeatureGroup contents = new FeatureGroup("Contents");
        GetGroups().Add(contents);
        contents.Pages().Add(new ItemDataSettingsPage());
        contents.Pages().Add(new OptionalsPage());
        contents.Pages().Add(new SortingOptionsPage());

        FeatureGroup visuals = new FeatureGroup("Visuals");
        GetGroups().Add(visuals);
        visuals.Pages().Add(new TextEffectsPage());
        visuals.Pages().Add(new VisualsOptionsPage());
    }

    #endregion

    #region LoadAllProjects

    /// <summary>
    /// Reloads every store for all projects and rebuilds the workbench list from scratch; an
    /// exception in any step skips the steps after it and is only logged.
    /// </summary>
    private void LoadAllProjects()
    {
        try
        {
            CodeMapData.LoadAllProjects();
            HistoryData.LoadAllProjects();
            // Invalidated fires before WorkbenchData loads and before the list is rebuilt, so
            // handlers run with the new map and history data but the old Layout items.
            OnInvalidated();
            WorkbenchData.LoadAllProjects();
            // Clearing first stops the previous solution's shortcuts, or those from a repeated
            // Opened call, from piling up as each project adds its own again.
            Layout.Items.Clear();
            foreach (Project project in ProjectItemHelper.GetAllProjects())
            {
                AddWorkbenchItems(project);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region SaveAllProjects

    /// <summary>
    /// Saves every store and then empties the workbench list for the next solution; an exception in
    /// any step skips the rest and is only logged.
    /// </summary>
    private void SaveAllProjects()
    {
        try
        {
            CodeMapData.SaveAll();
            HistoryData.SaveAll();
            // Each project's part of Layout is copied into WorkbenchData before SaveAll, so the
            // saved data matches the current list; in the reverse order the save would write stale
            // shortcuts.
            foreach (Project project in ProjectItemHelper.GetAllProjects())
            {
                SyncWorkbenchItems(project);
            }
            WorkbenchData.SaveAll();
            // The list is cleared only after the save, because SyncWorkbenchItems reads it.
            Layout.Items.Clear();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region OnProjectRenamed

    private void OnProjectRenamed(Project project, string oldName)
    {
        try
        {
            CodeMapData.RenameProject(project, oldName);
            HistoryData.RenameProject(project, oldName);
            WorkbenchData.RenameProject(project, oldName);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region SaveProject

    /// <summary>
    /// Saves one project the way SaveAllProjects saves them all, syncing its shortcuts before
    /// WorkbenchData writes, but leaves Layout.Items as it is.
    /// </summary>
    private void SaveProject(Project project)
    {
        try
        {
            CodeMapData.SaveProject(project);
            HistoryData.SaveProject(project);
            SyncWorkbenchItems(project);
            WorkbenchData.SaveProject(project);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region LoadProject

    /// <summary>
    /// Loads one project's stores and appends its shortcuts to Layout without clearing the list, so
    /// the other projects' shortcuts stay.
    /// </summary>
    private void LoadProject(Project project)
    {
        try
        {
            CodeMapData.LoadProject(project);
            HistoryData.LoadProject(project);
            OnInvalidated();
            WorkbenchData.LoadProject(project);
            AddWorkbenchItems(project);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region Workbench

    /// <summary>
    /// Layout holds the workbench (the solution-wide shortcuts) of all open projects; a project's
    /// stored shortcuts join it when the project loads, with the icons of the current theme.
    /// </summary>
    private void AddWorkbenchItems(Project project)
    {
        List<CodeMapItem> items = Layout.Items;
        ProjectItemSync sync = new ProjectItemSync(WorkbenchData, ref items);
        sync.Depth(ThemeHelper.IsDarkTheme() ? 1 : 0);
        sync.AddProjectItems(project);
    }

    /// <summary>
    /// Stores the project's part of the workbench in its data.
    /// </summary>
    private void SyncWorkbenchItems(Project project)
    {
        List<CodeMapItem> items = Layout.Items;
        new ProjectItemSync(WorkbenchData, ref items).SyncProjectItems(project);
    }

    /// <summary>
    /// Adds a shortcut to the item's member unless the workbench has one; the maps show it after
    /// their next refresh, which Invalidated asks for.
    /// </summary>
    internal void AddWorkbenchItem(CodeMapItem item, CodeContextKind language)
    {
        ChangeWorkbench(item, language, true);
    }

    /// <summary>
    /// Removes the shortcut a map shows for this workbench item.
    /// </summary>
    internal void RemoveWorkbenchItem(CodeMapItem item)
    {
        ChangeWorkbench(item, item.Language, false);
    }

    /// <summary>
    /// Adds the item's shortcut when the workbench has none, or removes the one it has, then
    /// stores the project's part and asks the maps to refresh.
    /// </summary>
    private void ChangeWorkbench(CodeMapItem item, CodeContextKind language, bool add)
    {
        try
        {
            // For a removal, the item itself is the search key. For an add, a fresh item is built
            // from the text and language and gets the workbench fields copied, so the added
            // shortcut is not the map's own item object.
            CodeMapItem shortcut = item;
            if (add)
            {
                shortcut = new CodeMapItem(item.Text, null, null, null, language);
                shortcut.CopyWorkbenchFrom(item);
            }
            CodeMapItem existing = FindWorkbenchItem(shortcut);
            // Returns early when there is nothing to do: adding with a match present gives true ==
            // true, and removing with no match gives false == false. Only an add without a match,
            // or a remove with a match, goes on.
            if ((existing != null) == add)
            {
                return;
            }
            if (add)
            {
                Layout.Items.Add(shortcut);
            }
            else
            {
                // The matching list entry is removed rather than the item passed in, because a
                // map's item can equal a shortcut in text, path and project without being the same
                // object.
                Layout.Items.Remove(existing);
            }
            // The project is found by the full name stored in the shortcut, so only that project's
            // part of WorkbenchData is rewritten.
            SyncWorkbenchItems(FindProject(shortcut.WorkbenchProjectFullName));
            OnInvalidated();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// A shortcut stands for one member: same name, same containing path, same project.
    /// </summary>
    private CodeMapItem FindWorkbenchItem(CodeMapItem item)
    {
        // Text and path compare with == (ordinal, case-sensitive), while project full names ignore
        // case under the current culture; the first match is returned, or null when none matches.
        return Layout.Items.Find(l => l.Text == item.Text && l.WorkbenchItemPath == item.WorkbenchItemPath &&
            string.Equals(l.WorkbenchProjectFullName, item.WorkbenchProjectFullName, StringComparison.CurrentCultureIgnoreCase));
    }

    /// <summary>
    /// Walks all projects and returns the first whose FullName equals the given name ignoring case,
    /// or null; a project whose FullName throws is skipped instead of ending the search.
    /// </summary>
    private static Project FindProject(string fullName)
    {
        foreach (Project project in ProjectItemHelper.GetAllProjects())
        {
            try
            {
                if (string.Equals(project.FullName, fullName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return project;
                }
            }
            catch
            {
            }
        }
        return null;
    }

    #endregion

    private void OnHistoryIndexSelected(object sender, IndexEventArgs e)
    {
        OnDataLoaded(e.GetIndex());
    }

    #region AttachView

    /// <summary>
    /// With no view, a message box is shown; otherwise the view's map margin, if found, is enabled
    /// and then focused.
    /// </summary>
    public void AttachView(IWpfTextView view)
    {
        if (view == null)
        {
            ShowMessageForNoCodeWindowOpenOrActive();
            return;
        }

        CodeMapMargin h = GetCodeMapMarginObject(view);
        if (h != null)
        {
            h.EnableMargin();
            h.FocusPresenter();
        }
    }

    #endregion

    #region DetachView

    /// <summary>
    /// Takes the same steps as AttachView, except that the margin is only focused, not enabled.
    /// </summary>
    public void DetachView(IWpfTextView view)
    {
        if (view == null)
        {
            ShowMessageForNoCodeWindowOpenOrActive();
            return;
        }

        CodeMapMargin h = GetCodeMapMarginObject(view);
        if (h != null)
        {
            h.FocusPresenter();
        }
    }

    #endregion

    #region GetCodeMapMarginObject

    /// <summary>
    /// The margin is looked up in the view's property bag under a fixed key; a missing margin is
    /// logged and gives null, and a thrown exception is logged.
    /// </summary>
    private CodeMapMargin GetCodeMapMarginObject(IWpfTextView view)
    {
        CodeMapMargin res = null;
        try
        {
            view.Properties.TryGetProperty("CS14CodeMapMargin", out res);

            if (res == null)
            {
                DebugLog.LogMessage("Cannot get CodeMapMargin object for CodeMAP");
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException("Exception while getting CodeMapMargin object for CodeMAP", ex);
        }

        return res;
    }

    #endregion

    #region ShowMessageForNoCodeWindowOpenOrActive

    private void ShowMessageForNoCodeWindowOpenOrActive()
    {
        MessageBox.Show(
            "There is no C# or VB code window open or active. Setting focus to the CodeMAP pane requires for at least one C# or VB code window to be open and active.",
            "CodeSMART", MessageBoxButton.OK, MessageBoxImage.Asterisk);
    }

    #endregion

    #region GetSystemFontFamily

    /// <summary>
    /// Returns Segoe UI as soon as the enumeration reaches it; otherwise Tahoma wins over Arial in
    /// any order, e.g. installed {Arial, Tahoma} gives Tahoma.
    /// </summary>
    internal string GetSystemFontFamily()
    {
        var maybeUsingTahoma = false;
        var maybeUsingArial = false;

        foreach (System.Windows.Media.FontFamily f in System.Windows.Media.Fonts.SystemFontFamilies)
        {
            string probe = f.Source;

            switch (probe)
            {
                case "Segoe UI":
                    return "Segoe UI";
                case "Tahoma":
                    maybeUsingTahoma = true;
                    break;
                case "Arial":
                    maybeUsingArial = true;
                    break;
            }
        }

        if (maybeUsingTahoma)
        {
            return "Tahoma";
        }

        if (maybeUsingArial)
        {
            return "Arial";
        }

        // If none of the three is installed, the name Segoe UI is still returned.
        return "Segoe UI";
    }

    #endregion

    #region ResolveFontFamily

    /// <summary>
    /// Chooses the font name for a setting: null or empty gives the system font, and a name equal
    /// to the system font is returned as is.
    /// </summary>
    internal string ResolveFontFamily(string settingFontName)
    {
        var sys = GetSystemFontFamily();

        if (string.IsNullOrEmpty(settingFontName))
        {
            return sys;
        }

        // Equals is ordinal and case-sensitive, so "segoe ui" against a system font of "Segoe UI"
        // still goes through the constructor check below.
        if (!settingFontName.Equals(sys))
        {
            System.Windows.Media.FontFamily family = null;
            try
            {
                family = new System.Windows.Media.FontFamily(settingFontName);
            }
            catch
            {
            }

            // Only a name that the FontFamily constructor rejects with an exception falls back to
            // the system font; any other name comes back as given, e.g. "Consolas" yields
            // "Consolas".
            if (family == null)
            {
                return sys;
            }
        }

        return settingFontName;
    }

    #endregion

    #region Event args

    internal sealed class ElementActivatedEventArgs : EventArgs
    {
        public ElementActivatedEventArgs(CodeModelElement element)
        {
            Element = element;
        }

        public CodeModelElement Element { get; private set; }
    }

    /// <summary>
    /// Controller is passed through unchanged from OnVisibilityChanged and OnZoomChanged, so
    /// handlers can tell which controller made the change.
    /// </summary>
    internal sealed class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(bool isExpanded, CodeMapController controller)
        {
            IsExpanded = isExpanded;
            Controller = controller;
        }

        public bool IsExpanded { get; private set; }

        public CodeMapController Controller { get; private set; }
    }

    internal sealed class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CodeMapItem item)
        {
            Item = item;
        }

        public CodeMapItem Item { get; private set; }
    }

    internal sealed class ZoomChangedEventArgs : EventArgs
    {
        public ZoomChangedEventArgs(int zoom, CodeMapController controller)
        {
            Zoom = zoom;
            Controller = controller;
        }

        public int Zoom { get; private set; }

        public CodeMapController Controller { get; private set; }
    }

    #endregion
}
