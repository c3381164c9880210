using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using App.CodeMap;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using SyvoRix.CodeSMART.Features.CodeMap;
using SyvoRix.CodeSMART.Features.CodeMap.CodeMapPresenter;

/// <summary>
/// Drives one code map pane: builds its items from the document's code model after each parse,
/// decorates and sorts them, filters them by kind and by the filter text, follows the caret, keeps
/// expansion in step with outlining, and carries out the pane's commands. Navigation, history and
/// the editing commands live in the controller's navigation part.
/// </summary>
internal sealed partial class CodeMapController
{
    private readonly IWpfTextView textView;
    private readonly App.CodeMap.CodeMapMargin margin;
    private readonly CodeMapSettings settings;
    private readonly CodeContextKind language;
    private readonly BufferMethodTracker tracker;
    private readonly CodeMapSynchronizer synchronizer = new CodeMapSynchronizer();
    private readonly ObservableCollection<CodeMapItem> items = new ObservableCollection<CodeMapItem>();
    private readonly Dictionary<CodeModelElement, CodeMapItem> itemsByElement = new Dictionary<CodeModelElement, CodeMapItem>();
    private readonly CodeMapOutliningSync outliningSync;
    private readonly UsageLevelCalculator usageCalculator;
    private readonly ITextSearchService textSearchService;
    private readonly IEditorOperations editorOperations;
    private string filterText = string.Empty;
    private CodeMapItem cursorItem;
    private CodeModelElement lastEditedElement;
    private int itemCount;
    private bool isClosed;

    public CodeMapController(IWpfTextView textView, App.CodeMap.CodeMapMargin margin, CodeMapSettings settings, CodeContextKind language, IOutliningManagerService outliningService, ITextSearchService textSearchService, IEditorOperationsFactoryService operationsFactory)
    {
        this.textView = textView;
        this.textSearchService = textSearchService;
        this.editorOperations = operationsFactory != null ? operationsFactory.GetEditorOperations(textView) : null;
        this.margin = margin;
        this.settings = settings;
        this.language = language;
        this.tracker = ViewCacheAccessor.GetViewCache(textView);
        this.usageCalculator = new UsageLevelCalculator(this.items, settings);

        margin.MainTree.ItemsSource = this.items;
        margin.MiniViewTree.ItemsSource = this.items;
        margin.HistoryTree.ItemsSource = this.items;
        margin.LabeledTree.ItemsSource = this.items;

        if (outliningService != null)
        {
            this.outliningSync = new CodeMapOutliningSync(outliningService, textView, this.tracker, margin.MainTree, this.itemsByElement);
            this.outliningSync.LoadSyncSettings();
            this.outliningSync.HookOutliningEvents();
            this.outliningSync.AddRegionChanged(this.OnRegionChanged);
        }

        margin.ItemSelected += this.OnItemSelected;
        margin.FilterChanged += this.OnFilterChanged;
        margin.CommandRequested += this.OnCommandRequested;
        margin.ViewModeChanged += this.OnViewModeChanged;
        margin.WidthChanged += this.OnWidthChanged;
        margin.ItemSelectionChanged += this.OnItemSelectionChanged;
        this.AttachNavigation();

        textView.Caret.PositionChanged += this.OnCaretPositionChanged;
        textView.LayoutChanged += this.OnLayoutChanged;
        textView.Closed += this.OnViewClosed;
        textView.TextBuffer.Changed += this.OnTextChanged;
        textView.ZoomLevelChanged += this.OnZoomLevelChanged;
        this.tracker.AddChanged(this.OnDocumentParsed);
        this.tracker.CreateEventListener_TaggerIsStillNeeded(this.OnDocumentRefreshed);
        PackageServices.GetPackage().CsOptionsChanged += this.OnOptionsChanged;
        if (PackageServices.GetPackage().GetCodeMapState() != null)
        {
            PackageServices.GetPackage().GetCodeMapState().Invalidated += this.OnDocumentParsed;
        }
        PackageServices.GetPackage().VsOptionsChanged += this.OnOptionsChanged;

        // The parse may already be done (another feature asked first); otherwise it starts here
        // and the map is built when it completes.
        this.Refresh();
        this.tracker.SetParserFlag(true);
    }

    /// <summary>
    /// Hooks the navigation part to the pane's item events (ItemStateChanged, ItemMoved).
    /// </summary>
    partial void AttachNavigation();

    /// <summary>
    /// Carries out a command of the navigation part (go to, select, rename, cut, copy, delete, clear
    /// the history); sets handled when it knew the command.
    /// </summary>
    partial void ExecuteNavigationCommand(PopupCommand command, CodeMapItem item, ref bool handled);

    /// <summary>
    /// Lets the navigation part take the document's history back onto a rebuilt tree.
    /// </summary>
    partial void OnItemsRebuilt();

    /// <summary>
    /// The number of items in the map (members and containers), as counted at the last build; the
    /// tag-cloud history sizes apply only to maps with enough items.
    /// </summary>
    public int GetItemCount()
    {
        return this.itemCount;
    }

    public EnvDTE.ProjectItem GetProjectItem()
    {
        return this.tracker.GetProjectItem();
    }

    #region Building

    /// <summary>
    /// Rebuilds the map from the document's current code model, keeping the stored per-item state
    /// (labels, mini view, expansion, usage, history) and reapplying the filters and the sort.
    /// </summary>
    public void Refresh()
    {
        try
        {
            if (this.isClosed)
            {
                return;
            }

            this.SaveItemData();
            this.BuildItems(this.tracker);
            this.synchronizer.ApplyItemData(this.GetProjectItem(), this.items);
            this.ApplyFilters();
            this.OnItemsRebuilt();
            this.UpdateCursorItem();
            this.usageCalculator.StartUpdateThread(null);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Builds the items of a parsed document: one container per type (namespaces are not shown,
    /// their types are), the type's members inside it, grouped under the #region that holds them
    /// when regions are shown, and under the implemented interface when interfaces are shown.
    /// Property accessors are not items. Each level is sorted by the items' sort keys.
    /// </summary>
    public void BuildItems(EditorDocumentBase document)
    {
        this.items.Clear();
        this.itemsByElement.Clear();
        this.cursorItem = null;
        this.itemCount = 0;

        if (document == null || document.GetRootNode() == null)
        {
            return;
        }

        this.AddWorkbench();
        this.AddElements(document, document.GetRootNode().GetMembers(), null, this.items);
        this.SortItems(this.items);
    }

    /// <summary>
    /// The "Global Solution Shortcuts" container, when shown, holds a copy of every shortcut of
    /// the workbench; its key sorts it to the top.
    /// </summary>
    private void AddWorkbench()
    {
        CodeMapState state = PackageServices.GetPackage().GetCodeMapState();
        if (!this.settings.workbenchVisible || state == null || state.Layout == null)
        {
            return;
        }

        CodeMapItem container = this.NewItem("Global Solution Shortcuts");
        container.IsRootElement = true;
        container.IsWorkbenchContainer = true;
        container.IsExpanded = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_GlobalSolutionShortcutsExpanded;
        container.Visibility = Visibility.Visible;
        foreach (CodeMapItem source in state.Layout.Items)
        {
            CodeMapItem shortcut = this.NewItem(source.Text);
            shortcut.ParentItem = container;
            shortcut.CopyWorkbenchFrom(source);
            shortcut.Visibility = Visibility.Visible;
            container.Items.Add(shortcut);
        }
        container.HasChildren = container.Items.Count > 0;
        this.items.Add(container);
    }

    private void AddElements(EditorDocumentBase document, List<CodeModelElement> elements, CodeMapItem parent, ObservableCollection<CodeMapItem> target)
    {
        if (elements == null)
        {
            return;
        }

        Dictionary<TrackedSpanNode, CodeMapItem> regionItems = new Dictionary<TrackedSpanNode, CodeMapItem>();
        Dictionary<Tuple<CodeMapItem, string>, CodeMapItem> interfaceItems = new Dictionary<Tuple<CodeMapItem, string>, CodeMapItem>();

        foreach (CodeModelElement element in elements)
        {
            switch (element.GetKind())
            {
                case CodeElementKind.Namespace:
                    CodeModelContext ns = element as CodeModelContext;
                    if (ns != null)
                    {
                        this.AddElements(document, ns.GetMembers(), parent, target);
                    }
                    break;

                case CodeElementKind.Class:
                case CodeElementKind.Module:
                case CodeElementKind.Struct:
                case CodeElementKind.Interface:
                case CodeElementKind.Enum:
                case CodeElementKind.Delegate:
                    CodeMapItem typeItem = this.CreateTypeItem(element, parent);
                    typeItem.RegionItem = this.FindRegionItem(document, element, parent, target, regionItems);
                    (typeItem.RegionItem != null ? typeItem.RegionItem.Items : target).Add(typeItem);
                    CodeModelContext members = element as CodeModelContext;
                    if (members != null)
                    {
                        this.AddElements(document, members.GetMembers(), typeItem, typeItem.Items);
                    }
                    typeItem.HasChildren = typeItem.Items.Count > 0;
                    break;

                case CodeElementKind.PropertyAccessor:
                case CodeElementKind.NotSet:
                    break;

                default:
                    CodeMapDecorator decorator;
                    CodeMapItem memberItem = this.CreateMemberItem(element, parent, out decorator);
                    if (memberItem == null)
                    {
                        break;
                    }

                    memberItem.RegionItem = this.FindRegionItem(document, element, parent, target, regionItems);
                    ObservableCollection<CodeMapItem> container = memberItem.RegionItem != null ? memberItem.RegionItem.Items : target;
                    string interfaceName = decorator.GetInterfaceName();
                    if (this.settings.showInterfaces && parent != null && !string.IsNullOrEmpty(interfaceName))
                    {
                        // Members of one interface are grouped per region.
                        Tuple<CodeMapItem, string> key = Tuple.Create(memberItem.RegionItem, interfaceName);
                        CodeMapItem interfaceItem;
                        if (!interfaceItems.TryGetValue(key, out interfaceItem))
                        {
                            interfaceItem = this.NewItem(interfaceName);
                            interfaceItem.ParentItem = parent;
                            interfaceItem.RegionItem = memberItem.RegionItem;
                            interfaceItem.IsImplementedInterface = true;
                            interfaceItem.Visibility = Visibility.Visible;
                            interfaceItems.Add(key, interfaceItem);
                            container.Add(interfaceItem);
                        }
                        memberItem.InterfaceItem = interfaceItem;
                        interfaceItem.Items.Add(memberItem);
                        interfaceItem.HasChildren = true;
                    }
                    else
                    {
                        container.Add(memberItem);
                    }
                    break;
            }
        }

        foreach (CodeMapItem region in regionItems.Values)
        {
            region.HasChildren = region.Items.Count > 0;
        }
    }

    /// <summary>
    /// The item of the innermost #region of the same container that holds the element (creating
    /// the region items on first use), or null when the element is in none or regions are not
    /// shown.
    /// </summary>
    private CodeMapItem FindRegionItem(EditorDocumentBase document, CodeModelElement element, CodeMapItem parent, ObservableCollection<CodeMapItem> target, Dictionary<TrackedSpanNode, CodeMapItem> regionItems)
    {
        if (!this.settings.showRegions || parent == null)
        {
            return null;
        }

        TrackedSpanNode region = null;
        try
        {
            region = CodeMapFilter.FindRegion(document, element, parent.CodeElement);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }

        if (region == null)
        {
            return null;
        }

        return this.GetRegionItem(region, parent, target, regionItems);
    }

    private CodeMapItem GetRegionItem(TrackedSpanNode region, CodeMapItem parent, ObservableCollection<CodeMapItem> target, Dictionary<TrackedSpanNode, CodeMapItem> regionItems)
    {
        CodeMapItem regionItem;
        if (regionItems.TryGetValue(region, out regionItem))
        {
            return regionItem;
        }

        ObservableCollection<CodeMapItem> container = target;
        CodeMapItem outer = null;
        if (region.GetParent() != null && CodeMapFilter.IsInside(region.GetParent(), parent.CodeElement, this.textView.TextBuffer.CurrentSnapshot))
        {
            outer = this.GetRegionItem(region.GetParent(), parent, target, regionItems);
            container = outer.Items;
        }

        string name = region.GetName() ?? string.Empty;
        if (this.language == CodeContextKind.VB)
        {
            name = name.Trim('"');
        }
        regionItem = this.NewItem(this.settings.diezRegions ? "#" + name : name);
        regionItem.ParentItem = parent;
        regionItem.RegionItem = outer;
        regionItem.Region = region;
        ITextSnapshot snapshot = this.textView.TextBuffer.CurrentSnapshot;
        regionItem.RegionExtent = region.GetEndTrackingSpan() ?? snapshot.CreateTrackingSpan(region.GetEndSpanFor(snapshot), SpanTrackingMode.EdgeExclusive);
        regionItem.IsRegion = true;
        regionItem.Visibility = Visibility.Visible;
        regionItems.Add(region, regionItem);
        container.Add(regionItem);
        return regionItem;
    }

    private CodeMapItem NewItem(string text)
    {
        this.itemCount++;
        return new CodeMapItem(text, this, this.settings, this.textView, this.language);
    }

    private CodeMapItem CreateTypeItem(CodeModelElement element, CodeMapItem parent)
    {
        CodeMapItem item = this.NewItem(element.GetName());
        item.CodeElement = element;
        item.ParentItem = parent;
        item.IsRootElement = parent == null;
        // IsClassType comes last: its scope key (classes at the top or the bottom) wins over the
        // one IsPublic sets.
        item.IsPublic = element.GetAccess() != AccessModifier.Private;
        item.IsClassType = true;
        item.Visibility = Visibility.Visible;
        CodeMapDecorator decorator = new CodeMapDecorator(item, this.settings);
        decorator.ApplyClassTypeColor((int)element.GetAccess(), this.settings.theme, this.settings.darkTheme, false, false);
        this.itemsByElement[element] = item;
        return item;
    }

    /// <summary>
    /// Null for a member the settings hide: API declarations when they are off, and variables,
    /// constants and enum items below their "show" level.
    /// </summary>
    private CodeMapItem CreateMemberItem(CodeModelElement element, CodeMapItem parent, out CodeMapDecorator decorator)
    {
        decorator = null;
        if (!CodeMapFilter.IsMemberShown(element, this.settings))
        {
            return null;
        }

        CodeMapItem item = new CodeMapItem(element.GetName(), this, this.settings, this.textView, this.language);
        item.CodeElement = element;
        item.ParentItem = parent;
        item.Visibility = Visibility.Visible;
        decorator = new CodeMapDecorator(item, this.settings);
        decorator.ApplyElementKind(this.settings.darkTheme);
        if (item.ItemKind == CodeMapItemKind._Unknown && element.GetKind() == CodeElementKind.Field)
        {
            return null;
        }

        this.itemCount++;
        this.itemsByElement[element] = item;
        return item;
    }

    /// <summary>
    /// Sorts every level by SortKey (ordinal unless sorting ignores case).
    /// </summary>
    private void SortItems(ObservableCollection<CodeMapItem> list)
    {
        SortKeyComparer comparer = new SortKeyComparer();
        comparer.SetOrdinal(!this.settings.sortingIgnoreCase);
        // The sort is stable: equal keys keep their code order.
        list.SortCollection((a, b) => comparer.Compare(a, b));
        foreach (CodeMapItem item in list)
        {
            if (item.Items.Count > 0)
            {
                this.SortItems(item.Items);
            }
        }
    }

    #endregion

    #region Filtering

    /// <summary>
    /// Shows the items whose kind is shown and whose text contains the filter text, with the
    /// containers leading to them; containers are expanded while a text filter is on.
    /// </summary>
    public void ApplyFilters()
    {
        bool filtering = this.filterText.Length > 0;
        this.margin.MainTree.IsFiltering = filtering;
        foreach (CodeMapItem item in this.items)
        {
            this.ApplyFilter(item, false);
        }
    }

    private bool ApplyFilter(CodeMapItem item, bool containerMatched)
    {
        bool isContainer = item.IsClassType || item.IsRegion || item.IsImplementedInterface || item.IsWorkbenchContainer;
        bool matched = CodeMapFilter.MatchesText(item.Text, this.filterText);
        bool anyChild = false;
        foreach (CodeMapItem child in item.Items)
        {
            anyChild |= this.ApplyFilter(child, containerMatched || (isContainer && matched && this.filterText.Length > 0));
        }

        bool visible;
        if (isContainer)
        {
            visible = anyChild || (matched && (this.filterText.Length > 0 || item.Items.Count == 0 || item.IsClassType || item.IsWorkbenchContainer));
            if (this.filterText.Length > 0 && anyChild)
            {
                item.IsExpanded = true;
            }
        }
        else
        {
            visible = CodeMapFilter.IsKindShown(this.settings.ShowItemKinds(), item.ItemKind) && (matched || containerMatched);
        }

        item.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        return visible;
    }

    private void OnFilterChanged(object sender, App.CodeMap.CodeMapMargin.FilterChangedEventArgs e)
    {
        try
        {
            this.filterText = (e.GetText() ?? string.Empty).Trim();
            this.ApplyFilters();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region Caret and viewport

    private void OnCaretPositionChanged(object sender, CaretPositionChangedEventArgs e)
    {
        this.UpdateCursorItem();
    }

    /// <summary>
    /// Marks the item of the element holding the caret (the innermost one with an item).
    /// </summary>
    private void UpdateCursorItem()
    {
        try
        {
            if (!this.settings.TrackActiveItem() || this.itemsByElement.Count == 0)
            {
                return;
            }

            CodeMapItem found = this.FindItemAtCaret();
            if (found != this.cursorItem)
            {
                if (this.cursorItem != null)
                {
                    this.cursorItem.IsWithCursor = false;
                }
                this.cursorItem = found;
                if (found != null)
                {
                    found.IsWithCursor = true;
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The item of the innermost element holding the caret that has one, or null.
    /// </summary>
    private CodeMapItem FindItemAtCaret()
    {
        CodeMapItem found = null;
        CodeModelElement element = this.tracker.FindNodeAtCaret(this.textView);
        while (element != null && !this.itemsByElement.TryGetValue(element, out found))
        {
            element = element.GetParent() as CodeModelElement;
        }
        return found;
    }

    /// <summary>
    /// Marks the members whose start is on screen, when the viewport is tracked.
    /// </summary>
    private void OnLayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
    {
        try
        {
            if (!this.settings.trackCurrentViewport || this.textView.TextViewLines == null)
            {
                return;
            }

            Span visible = Span.FromBounds(this.textView.TextViewLines.FirstVisibleLine.Start.Position, this.textView.TextViewLines.LastVisibleLine.End.Position);
            foreach (KeyValuePair<CodeModelElement, CodeMapItem> pair in this.itemsByElement)
            {
                bool inViewport = !pair.Value.IsClassType && visible.Contains(pair.Key.GetElementSpan().Start);
                if (pair.Value.IsInViewport != inViewport)
                {
                    pair.Value.IsInViewport = inViewport;
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// An edit inside a member puts that member in the global history, once for each change of
    /// the edited member.
    /// </summary>
    private void OnTextChanged(object sender, TextContentChangedEventArgs e)
    {
        try
        {
            CodeMapItem item = this.FindItemAtCaret();
            if (item == null || item.IsClassType || item.CodeElement == null || item.CodeElement == this.lastEditedElement)
            {
                return;
            }
            this.lastEditedElement = item.CodeElement;
            CodeMapState state = PackageServices.GetPackage().GetCodeMapState();
            if (state != null)
            {
                state.OnElementActivated(item.CodeElement);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region Pane events

    /// <summary>
    /// A finished parse, or stored data loaded or changed (Invalidated): the map is built again.
    /// </summary>
    private void OnDocumentParsed(object sender, EventArgs e)
    {
        if (this.isClosed)
        {
            return;
        }
        // The parser completes on its own thread; the items belong to the pane's thread.
        this.margin.Dispatcher.BeginInvoke(new Action(this.Refresh));
    }

    /// <summary>
    /// A refresh after an edit: the map is built again when elements or regions were added, removed
    /// or renamed.
    /// </summary>
    private void OnDocumentRefreshed(object sender, SearchEventArgs e)
    {
        if ((e.document != null && e.document.primarySpans.Count + e.document.secondarySpans.Count + e.document.labeledSpans.Count > 0) ||
            (e.tags != null && e.tags.Symbols.Count + e.tags.References.Count + e.tags.Labeled.Count > 0))
        {
            this.OnDocumentParsed(sender, e);
        }
    }

    /// <summary>
    /// The pointer rests on an item: its tooltip texts are built then, when tooltips are shown.
    /// </summary>
    private void OnItemSelected(object sender, App.CodeMap.CodeMapMargin.ItemSelectedEventArgs e)
    {
        try
        {
            CodeMapItem item = e.GetItem();
            if (item != null && (this.settings.ShowTooltips() || this.settings.AlwaysShowTooltipsForTrimmedNames()))
            {
                item.BuildToolTip();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Saved options or a changed Visual Studio theme: the pane takes the settings again (theme,
    /// fonts, contents, sorting) and the map is rebuilt with them.
    /// </summary>
    private void OnOptionsChanged(object sender, EventArgs e)
    {
        try
        {
            this.settings.LoadSettings(this.margin);
            this.margin.ApplyOptions();
            this.margin.SetFontSize(this.settings.FontSize);
            if (this.outliningSync != null)
            {
                this.outliningSync.LoadSyncSettings();
            }
            this.Refresh();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The pane's scale follows the editor's zoom (100% is a scale of 1) when zoom sync is on.
    /// </summary>
    private void OnZoomLevelChanged(object sender, ZoomLevelChangedEventArgs e)
    {
        try
        {
            this.settings.zoomScale = e.NewZoomLevel / 100d;
            if (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_SyncZoom)
            {
                this.margin.Resources["scale"] = this.settings.zoomScale;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnViewModeChanged(object sender, App.CodeMap.CodeMapMargin.ViewModeChangedEventArgs e)
    {
        try
        {
            MiniViewMode viewMode = e.GetViewMode();
            this.margin.MainTree.Visibility = viewMode == MiniViewMode.Normal ? Visibility.Visible : Visibility.Collapsed;
            this.margin.MiniViewTree.Visibility = viewMode == MiniViewMode.UserDefined ? Visibility.Visible : Visibility.Collapsed;
            this.margin.HistoryTree.Visibility = viewMode == MiniViewMode.History ? Visibility.Visible : Visibility.Collapsed;
            this.margin.LabeledTree.Visibility = viewMode == MiniViewMode.Labeled ? Visibility.Visible : Visibility.Collapsed;

            // The message explaining an empty view shows only while that view has no items.
            bool empty;
            switch (viewMode)
            {
                case MiniViewMode.UserDefined:
                    empty = !CodeMapSynchronizer.Flatten(this.items).Any(i => i.IsInMiniView);
                    break;
                case MiniViewMode.History:
                    empty = !CodeMapSynchronizer.Flatten(this.items).Any(i => i.IsInHistory);
                    break;
                case MiniViewMode.Labeled:
                    empty = !CodeMapSynchronizer.Flatten(this.items).Any(i => i.IsFlagged);
                    break;
                default:
                    empty = false;
                    break;
            }
            this.margin.MiniViewMessage.Visibility = empty ? Visibility.Visible : Visibility.Collapsed;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Resizing stores the new width; collapsing narrows the pane to its collapsed width and
    /// remembers it; restoring brings back the stored width. In auto-hide mode the pane hides to
    /// its label strip and shows at the stored width.
    /// </summary>
    private void OnWidthChanged(object sender, App.CodeMap.CodeMapMargin.WidthChangedEventArgs e)
    {
        try
        {
            SyvoRix.CodeSMART.Features.CodeMap.Settings settingsStore = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default;
            switch (e.GetAction())
            {
                case SplitterAction.Resize:
                    this.margin.Width = e.GetWidth();
                    settingsStore.CM_Width = e.GetWidth();
                    settingsStore.CM_Minimized = false;
                    break;
                case SplitterAction.Collapse:
                    this.margin.Width = this.margin.CollapsedWidth();
                    settingsStore.CM_Minimized = true;
                    break;
                case SplitterAction.Restore:
                    this.margin.Width = settingsStore.CM_Width > this.margin.CollapsedWidth() ? settingsStore.CM_Width : 200;
                    settingsStore.CM_Minimized = false;
                    break;
                case SplitterAction.Hide:
                    // Auto-hide: the pane folds to its label strip; the docked state is not
                    // touched.
                    this.margin.Width = this.margin.ExpandedWidth();
                    break;
                case SplitterAction.Show:
                    this.margin.Width = settingsStore.CM_Width > this.margin.CollapsedWidth() ? settingsStore.CM_Width : 200;
                    break;
            }
            // Each save reloads the options into every map: a drag saves its width once, when it
            // ends (the pane's splitter), and auto-hide changes no setting.
            if (e.GetAction() == SplitterAction.Collapse || e.GetAction() == SplitterAction.Restore)
            {
                settingsStore.Save();
            }

            // The history bar docked on the same side follows the pane's width.
            CodeMapState state = PackageServices.GetPackage().GetCodeMapState();
            if (state != null)
            {
                state.OnZoomChanged((int)this.margin.Width, this);
                if (e.GetAction() != SplitterAction.Resize)
                {
                    state.OnVisibilityChanged(e.GetAction() == SplitterAction.Restore || e.GetAction() == SplitterAction.Show, this);
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// A container opened or closed in the pane: the editor's outlining follows when that sync is
    /// on, and the expanded state is stored.
    /// </summary>
    private void OnItemSelectionChanged(object sender, App.CodeMap.CodeMapMargin.ItemSelectionChangedEventArgs e)
    {
        try
        {
            CodeMapItem item = e.GetItem();
            if (item == null)
            {
                return;
            }
            this.SyncEditorOutlining(item, e.GetFlag());
            this.SaveItemData();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The editor's outlining collapses or expands the item's code when that sync is on.
    /// </summary>
    private void SyncEditorOutlining(CodeMapItem item, bool collapse)
    {
        if (this.outliningSync == null || !this.settings.syncEnabled || !SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_SyncCollapsingCodeMapToEditor)
        {
            return;
        }
        if (collapse)
        {
            this.outliningSync.CollapseItem(item);
        }
        else
        {
            this.outliningSync.ExpandItem(item);
        }
    }

    /// <summary>
    /// An editor fold changed an item's expansion: animations come back on and the state is
    /// stored.
    /// </summary>
    private void OnRegionChanged(object sender, CodeMapOutliningSync.RegionEventArgs e)
    {
        this.margin.MainTree.UseAnimations = this.settings.useAnimations;
        this.SaveItemData();
    }

    private void OnCommandRequested(object sender, App.CodeMap.CodeMapMargin.CommandRequestedEventArgs e)
    {
        try
        {
            this.ExecuteCommand(e.GetCommand(), e.GetItem());
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The pane's own commands: colour labels, mini view, sorting, refresh, expand/collapse and
    /// the usage data; the rest go to the navigation part.
    /// </summary>
    public void ExecuteCommand(PopupCommand command, CodeMapItem item)
    {
        switch (command)
        {
            case PopupCommand.FlagRed: this.SetFlag(item, Flags.Red); break;
            case PopupCommand.FlagGreen: this.SetFlag(item, Flags.Green); break;
            case PopupCommand.FlagYellow: this.SetFlag(item, Flags.Yellow); break;
            case PopupCommand.FlagBlue: this.SetFlag(item, Flags.Blue); break;
            case PopupCommand.FlagPurple: this.SetFlag(item, Flags.Purple); break;
            case PopupCommand.FlagGray: this.SetFlag(item, Flags.Gray); break;
            case PopupCommand.FlagClear: this.SetFlag(item, Flags._None); break;

            case PopupCommand.ClearColorLabelsInDocument:
                foreach (CodeMapItem labelled in CodeMapSynchronizer.Flatten(this.items).Where(i => i.IsFlagged).ToList())
                {
                    CodeMapSynchronizer.SetFlag(labelled, Flags._None);
                }
                this.SaveItemData();
                break;

            case PopupCommand.AddToUserDefinedMiniView:
            case PopupCommand.RemoveFromUserDefinedMiniView:
                foreach (CodeMapItem selected in this.GetCommandItems(item))
                {
                    selected.IsInMiniView = command == PopupCommand.AddToUserDefinedMiniView;
                }
                this.SaveItemData();
                break;

            case PopupCommand.RemoveAllFromUserDefinedMiniView:
                foreach (CodeMapItem inMiniView in CodeMapSynchronizer.Flatten(this.items).Where(i => i.IsInMiniView).ToList())
                {
                    inMiniView.IsInMiniView = false;
                }
                this.SaveItemData();
                break;

            case PopupCommand.AddToGlobalSolutionShortcuts:
                foreach (CodeMapItem selected in this.GetCommandItems(item).Where(i => i.CodeElement != null && !i.IsWorkbenchItem).ToList())
                {
                    PackageServices.GetPackage().GetCodeMapState().AddWorkbenchItem(selected, this.language);
                }
                break;

            case PopupCommand.RemoveFromGlobalSolutionShortcuts:
                foreach (CodeMapItem selected in this.GetCommandItems(item).Where(i => i.IsWorkbenchItem).ToList())
                {
                    PackageServices.GetPackage().GetCodeMapState().RemoveWorkbenchItem(selected);
                }
                break;

            case PopupCommand.SortAsInCode:
            case PopupCommand.SortByName:
                SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Sort = (int)(command == PopupCommand.SortAsInCode ? SortMethod.AsInCode : SortMethod.ScopeAndRegionNameOnly);
                // The save reloads the options into every map and rebuilds it (OnOptionsChanged).
                SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.Save();
                break;

            case PopupCommand.Refresh:
                this.Refresh();
                if (PackageServices.GetPackage().GetCodeMapState() != null)
                {
                    PackageServices.GetPackage().GetCodeMapState().OnRefreshed();
                }
                break;

            case PopupCommand.ExpandAll:
            case PopupCommand.CollapseAll:
                foreach (CodeMapItem container in CodeMapSynchronizer.Flatten(this.items).Where(i => i.HasChildren))
                {
                    container.IsExpanded = command == PopupCommand.ExpandAll;
                }
                this.SaveItemData();
                break;

            case PopupCommand.ExpandAllRegions:
            case PopupCommand.CollapseAllRegions:
                foreach (CodeMapItem region in CodeMapSynchronizer.Flatten(this.items).Where(i => i.IsRegion).ToList())
                {
                    region.IsExpanded = command == PopupCommand.ExpandAllRegions;
                    this.SyncEditorOutlining(region, !region.IsExpanded);
                }
                this.SaveItemData();
                break;

            case PopupCommand.ClearAllTimeUsageData:
                foreach (CodeMapItem used in CodeMapSynchronizer.Flatten(this.items))
                {
                    used.UsageCount = 0;
                    used.UsageLevel = 0d;
                }
                this.SaveItemData();
                break;

            case PopupCommand.ResetItemUsageCount:
                if (item != null)
                {
                    item.UsageCount = 0;
                    this.usageCalculator.StartUpdateThread(item);
                    this.SaveItemData();
                }
                break;

            case PopupCommand.SortMoreOptions:
                using (SettingsForm dialog = new SettingsForm(PackageServices.GetPackage().GetCodeMapState().GetName(), "Contents", "Sorting"))
                {
                    dialog.ShowDialog();
                }
                break;

            case PopupCommand.DisplayAutoHideModeOptions:
                this.settings.AutoHideMode(SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_AutoHideMode);
                this.margin.ApplyOptions();
                this.margin.UpdatePinState();
                break;

            default:
                bool handled = false;
                this.ExecuteNavigationCommand(command, item, ref handled);
                if (!handled)
                {
                    DebugLog.LogFormat("CodeMAP command {0} is not available", command);
                }
                break;
        }
    }

    /// <summary>
    /// The multi-selected items of the pane when there are any, else the item the command came
    /// with.
    /// </summary>
    private IEnumerable<CodeMapItem> GetCommandItems(CodeMapItem item)
    {
        if (this.margin.SelectedItems.Count > 0)
        {
            return this.margin.SelectedItems.Values.ToList();
        }
        return item != null ? new[] { item } : new CodeMapItem[0];
    }

    private void SetFlag(CodeMapItem item, Flags flag)
    {
        foreach (CodeMapItem selected in this.GetCommandItems(item))
        {
            CodeMapSynchronizer.SetFlag(selected, flag);
        }
        this.SaveItemData();
    }

    private void SaveItemData()
    {
        if (this.items.Count > 0)
        {
            this.synchronizer.SaveItemData(this.GetProjectItem(), this.items);
        }
    }

    #endregion

    /// <summary>
    /// Stores the document's state and lets go of the view's and the parser's events.
    /// </summary>
    private void OnViewClosed(object sender, EventArgs e)
    {
        try
        {
            this.SaveItemData();
            this.isClosed = true;
            this.tracker.RemoveChanged(this.OnDocumentParsed);
            this.tracker.DeleteEventListener_TaggerIsStillNeeded(this.OnDocumentRefreshed);
            PackageServices.GetPackage().CsOptionsChanged -= this.OnOptionsChanged;
            if (PackageServices.GetPackage().GetCodeMapState() != null)
            {
                PackageServices.GetPackage().GetCodeMapState().Invalidated -= this.OnDocumentParsed;
            }
            PackageServices.GetPackage().VsOptionsChanged -= this.OnOptionsChanged;
            this.textView.Caret.PositionChanged -= this.OnCaretPositionChanged;
            this.textView.LayoutChanged -= this.OnLayoutChanged;
            this.textView.Closed -= this.OnViewClosed;
            this.textView.TextBuffer.Changed -= this.OnTextChanged;
            this.textView.ZoomLevelChanged -= this.OnZoomLevelChanged;
            if (this.outliningSync != null)
            {
                this.outliningSync.RemoveRegionChanged(this.OnRegionChanged);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
