/*
 * Drives a history panel that lists recently visited code members across files, using an
 * observable collection shared with the caller and kept in step with per-project history. The
 * constructor builds the view, applies font, width and theme, and subscribes to code map events.
 * Selection and activation events are queued on the panel's dispatcher, where they put the member
 * at the front of the list. Clicking an entry moves the editor to that member and puts the entry
 * back at the front. An empty list shows one info item, and a separator item divides pinned
 * entries from unpinned ones.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using App.CodeMap;

// Controls the global history panel and keeps its list of visited members
internal sealed partial class GlobalHistoryController
{
  #region Variables declaration
  private readonly HistoryView _GlobalHistoryUI;
  private readonly IWpfTextView _TextView;
  private readonly ObservableCollection<RecentItem> _History;
  private readonly ProjectHistorySync _GlobalHistory;
  private int globalHistoryCount;
  private readonly DockSide _Side;
  private readonly bool _AutoHideMode;
  #endregion

  #region Public and Protected methods

  public GlobalHistoryController(IWpfTextView e, ObservableCollection<RecentItem> @as)
  {
    try
    {
      _TextView = e;
      _History = @as;
      // This must run after _History is assigned, because the field is passed by reference
      // together with the saved history data.
      _GlobalHistory = new ProjectHistorySync(PackageServices.GetPackage().GetCodeMapState().HistoryData, ref _History);

      // The info item is added only if the shared list arrives empty, and this runs before the
      // view exists.
      init_HistoryInformationItem();
      _GlobalHistoryUI = new HistoryView(e);
      if (_GlobalHistoryUI == null)
      {
        DebugLog.LogException("GlobalHistoryUI object is null", null);
        return;
      }
      _GlobalHistoryUI.Resources["cornerRadiusUIElements"] = new CornerRadius(0);
      _GlobalHistoryUI.Resources["offsetBkgGradientMiddle"] = 0D;
      // The chained assignment gives the selected background, the selected border and the second
      // background stop the same color.
      _GlobalHistoryUI.Resources["selectedBkColor2"] = _GlobalHistoryUI.Resources["selectedBorderColor"] = _GlobalHistoryUI.Resources["selectedBkColor1"] = Color.FromRgb(0, 122, 204);
      _GlobalHistoryUI.Resources["colorForegroundSelected"] = Color.FromRgb(255, 255, 255);

      ((DisplayOptions)_GlobalHistoryUI.Resources["settingsService"]).FontFace = PackageServices.GetPackage().GetCodeMapState().ResolveFontFamily(SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_FontFace);
      ((DisplayOptions)_GlobalHistoryUI.Resources["settingsService"]).FontSize = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_FontSize.ToString();
      _Side = (DockSide)SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Side;
      _AutoHideMode = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_AutoHideMode;

      // The panel stays hidden while its source, handlers and theme are set up, and it is shown
      // only once that succeeds; an exception partway leaves it hidden.
      _GlobalHistoryUI.Visibility = Visibility.Hidden;
      // ItemsSource is assigned only when it differs, so the combo box does not rebuild its view
      // of a list it already shows.
      if (_GlobalHistoryUI.HistoryComboBox.ItemsSource != _History) _GlobalHistoryUI.HistoryComboBox.ItemsSource = _History;

      _GlobalHistoryUI.ItemSelected += _GlobalHistory_ItemDoubleClick;
      _GlobalHistoryUI.PinToggled += _GlobalHistory_ItemRightClick;
      _GlobalHistoryUI.DropDownShown += _GlobalHistory_RemoveItemsBelow;
      _GlobalHistoryUI.ClearAllRequested += _GlobalHistory_ClearRealHistory;

      PackageServices.GetPackage().GetCodeMapState().SelectionChanged += _GlobalHistory_SelectionChanged;
      PackageServices.GetPackage().GetCodeMapState().ZoomChanged += _GlobalHistory_ZoomChanged;
      PackageServices.GetPackage().GetCodeMapState().ElementActivated += _GlobalHistory_ElementActivated;
      PackageServices.GetPackage().GetCodeMapState().Refreshed += _GlobalHistory_TextBufferChanged;
      PackageServices.GetPackage().VsOptionsChanged += _GlobalHistory_OptionsChanged;
      // The starting width comes from the current zoom level, before the first theme pass.
      SetPanelWidth(PackageServices.GetPackage().GetCodeMapState().ZoomLevel);
      _GlobalHistory_OptionsChanged();

      _GlobalHistoryUI.Visibility = Visibility.Visible;

      // The item limit is read only after setup, and later DataLoaded events replace it with the
      // index they carry.
      globalHistoryCount = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_MaxGlobalHistoryItems;
      PackageServices.GetPackage().GetCodeMapState().DataLoaded += Settings_SettingsChanged;
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
  private void _GlobalHistory_OptionsChanged(object sender, EventArgs e)
  {
    try
    {
      _GlobalHistory_OptionsChanged();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
  /// <summary>
  /// Reapplies the panel colors for the editor theme; with theme inheritance on, the backgrounds
  /// become transparent. The dark branch ignores the gray or rose choice, while in the light branch
  /// inheritance forces the gray set.
  /// </summary>
  private void _GlobalHistory_OptionsChanged()
  {
    #region Skin Editor
    bool bInherit = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_InheritThemeFromEditor;
    if (ThemeHelper.IsDarkTheme())
    {
      //dark mode
      _GlobalHistoryUI.Resources["colorForeground"] = Color.FromRgb(170, 170, 170);
      _GlobalHistoryUI.Background = new SolidColorBrush(bInherit ? Colors.Transparent : Color.FromRgb(064, 064, 064));
      _GlobalHistoryUI.Resources["comboBorderBrush"] = _GlobalHistoryUI.Resources["comboBorderBrush_Dark"];
      _GlobalHistoryUI.Resources["comboBackground"] = _GlobalHistoryUI.Resources["comboBackground_Dark"];
      _GlobalHistoryUI.Resources["comboBackgroundG"] = bInherit ? (new SolidColorBrush(Colors.Transparent)) : _GlobalHistoryUI.Resources["comboBackgroundG_Dark"];
    }
    else
    {
      _GlobalHistoryUI.Resources["colorForeground"] = System.Windows.SystemColors.ControlTextBrush.Color;
      _GlobalHistoryUI.Background = bInherit ? (new SolidColorBrush(Colors.Transparent)) : (System.Windows.SystemColors.ControlBrush);

      if (bInherit || SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Theme == 0)
      {
        // GRAY
        _GlobalHistoryUI.Resources["comboBorderBrush"] = _GlobalHistoryUI.Resources["comboBorderBrush_Gray"];
        _GlobalHistoryUI.Resources["comboBackground"] = _GlobalHistoryUI.Resources["comboBackground_Gray"];
        _GlobalHistoryUI.Resources["comboBackgroundG"] = bInherit ? (new SolidColorBrush(Colors.Transparent)) : _GlobalHistoryUI.Resources["comboBackgroundG_Gray"];
      }
      else
      {
        // ROSE
        _GlobalHistoryUI.Resources["comboBorderBrush"] = _GlobalHistoryUI.Resources["comboBorderBrush_Rose"];
        _GlobalHistoryUI.Resources["comboBackground"] = _GlobalHistoryUI.Resources["comboBackground_Rose"];
        // Inheritance is always off in this branch, so the rose gradient is used as is.
        _GlobalHistoryUI.Resources["comboBackgroundG"] = _GlobalHistoryUI.Resources["comboBackgroundG_Rose"];
      }
    }
    #endregion
  }
  /// <summary>
  /// Empties the list and every project history, then adds the info item back so the panel is not
  /// left blank.
  /// </summary>
  private void _GlobalHistory_ClearRealHistory(object sender, EventArgs e)
  {
    try
    {
      _History.Clear();
      _GlobalHistory.ClearAllProjectHistories();
      init_HistoryInformationItem();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// Opens the clicked entry's member. An entry whose element can no longer be found may be removed
  /// after the user confirms.
  /// </summary>
  private void _GlobalHistory_ItemDoubleClick(object sender, HistoryView.ItemActivatedArgs e)
  {
    RecentItem ni = e.GetItem();
    if (ni == null || string.IsNullOrEmpty(ni.ID))
    {
      return;
    }
    try
    {
      if (ni.IsInfoItem)
      {
        MessageBox.Show("Yes, this will bring you to the respective position in code, of course when clicking on real history items instead of this one.", "History", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        return;
      }

      CodeModelElement ch = ni.GetCodeElement();
      if (ch == null)
      {
        if (MessageBox.Show("Could not find location, probably the corresponding item in code is no longer available.\n\nRemove this history entry?", "History", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
        {
          _History.Remove(ni);
        }

        return;
      }
      Document document = ch.GetContext().GetProjectItem().Document;
      IWpfTextView wpfView;
      // If the member is in another document, that document is activated and the view is taken
      // from whichever view is now active, because _TextView belongs to this panel's own editor.
      if (document != PackageServices.GetDte().ActiveDocument)
      {
        document.Activate();
        wpfView = PackageServices.GetActiveTextView();
      }
      else
      {
        wpfView = _TextView;
      }
      // After a successful jump the entry gets a new time stamp and goes back to index 0, the list
      // is reordered, the project history is updated and the member is marked in the view.
      if (JumpToMemberOnClick(ch, wpfView, false))
      {
        try
        {
          _History.Remove(ni);
        }
        catch { }

        ni.TimeStamp = DateTime.Now;
        _History.Insert(0, ni);
        ResultListHelpers.MoveToFront(_History);
        _GlobalHistory.UpdateProjectItemHistory(ch.GetContext().GetProjectItem());

        MethodBlockMarker marker = MethodBlockMarkerAccessor.GetMethodBlockMarker(wpfView);
        if (marker != null)
        {
          marker.MarkMethodTimed(ch);
        }
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// Moves the caret to the start of the member body, or to its end when bActivateView is true, and
  /// centers that spot; the only caller here passes false. It returns false when the element, its
  /// text document or the selection is missing, or when the move throws.
  /// </summary>
  private bool JumpToMemberOnClick(CodeModelElement GHI_CodeMapItem, IWpfTextView wpfView, bool bActivateView)
  {
    if (GHI_CodeMapItem == null)
    {
      return false;
    }
    if (!wpfView.HasAggregateFocus)
    {
      wpfView.VisualElement.Focus();
    }

    TextDocument textDocument = null;
    try
    {
      textDocument = GHI_CodeMapItem.GetContext().GetProjectItem().Document.Object("TextDocument") as TextDocument;
    }
    catch { }

    if (textDocument == null)
    {
      return false;
    }

    if (textDocument.Selection == null)
    {
      return false;
    }
    ITextSnapshot tss;
    ITextCaret caret = wpfView.Caret;
    tss = wpfView.TextBuffer.CurrentSnapshot;
    try
    {
      // The tracking span is mapped into the view's current snapshot, so edits made since parsing
      // are taken into account.
      caret.MoveTo(bActivateView ? GHI_CodeMapItem.GetBodyTrackingSpan().GetEndPoint(tss) : GHI_CodeMapItem.GetBodyTrackingSpan().GetStartPoint(tss));
      wpfView.ViewScroller.EnsureSpanVisible(new SnapshotSpan(tss, caret.Position.BufferPosition, 1), EnsureSpanVisibleOptions.AlwaysCenter);
    }
    catch (Exception ex)
    {
      DebugLog.LogException("Exception in MoveTo or EnsureSpanVisible", ex);
      return false;
    }
    return true;
  }

  /// <summary>
  /// A refresh only reapplies the theme colors.
  /// </summary>
  private void _GlobalHistory_TextBufferChanged(object sender, EventArgs e)
  {
    try
    {
      _GlobalHistory_OptionsChanged();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
  private void _GlobalHistory_ZoomChanged(object sender, CodeMapState.ZoomChangedEventArgs e)
  {
    try
    {
      // Zoom changes resize the panel only when it is docked left; other sides keep their width.
      if (_Side == DockSide.Left) SetPanelWidth(e.Zoom);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// The history update is queued on the panel's dispatcher at render priority, and the closure
  /// carries the owner and the event arguments to Apply.
  /// </summary>
  private void _GlobalHistory_SelectionChanged(object sender, CodeMapState.SelectionChangedEventArgs e)
  {
    ViewClosure closure = new ViewClosure();
    closure.Owner = this;
    closure.Args = e;
    try
    {
      GetRootElement().Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(closure.Apply));
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  private void _GlobalHistory_ElementActivated(object sender, CodeMapState.ElementActivatedEventArgs e)
  {
    ElementClosure closure = new ElementClosure();
    closure.Owner = this;
    closure.Args = e;
    try
    {
      SignatureContext context = new SignatureContext();
      context.Parent = closure;
      // Elements of no kind (NotSet) are ignored.
      if (context.Parent.Args.Element.GetKind() == CodeElementKind.NotSet)
      {
        return;
      }
      // Index 1 picks the dark-theme icons and 0 the light ones; the two icon strings come back
      // through the context's fields.
      int themeIndex = ThemeHelper.IsDarkTheme() ? 1 : 0;
      CodeMapDecorator.GetImageSources(context.Parent.Args.Element, themeIndex, out context.TextBefore, out context.TextAfter);
      AccessModifier access = context.Parent.Args.Element.GetAccess();
      // Only Public, Internal and ProtectedInternal mark the entry as public.
      context.IsPublic = access == AccessModifier.Internal || access == AccessModifier.ProtectedInternal || access == AccessModifier.Public;
      GetRootElement().Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(context.Apply));
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// DataLoaded carries the new maximum as its index, and the list is cut down to that size at
  /// once.
  /// </summary>
  private void Settings_SettingsChanged(object sender, IndexEventArgs e)
  {
    try
    {
      globalHistoryCount = e.GetIndex();
      ResultListHelpers.TrimToCount(_History, globalHistoryCount);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// places a separator between pinned and not pinned items, or removes it
  /// when only one kind of item is left.
  /// </summary>
  /// <param name="b"></param>
  private void showCodeMapItems(bool b)
  {
    // One pass records whether pinned and unpinned items exist and the last separator seen. When b
    // is true the list is reordered in every case; when b is false it is reordered only if a new
    // separator was added.
    bool pinnedItemsExisting = false;
    bool notPinnedItemsExisting = false;
    RecentItem spearatorItemContainer = null;
    foreach (RecentItem ni in _History)
    {
      if (ni.IsSeparator)
      {
        spearatorItemContainer = ni;
      }
      else
      {
        if (!pinnedItemsExisting)
        {
          pinnedItemsExisting = ni.IsPinned;
        }
        if (!notPinnedItemsExisting)
        {
          notPinnedItemsExisting = !ni.IsPinned;
        }
      }
    }
    //place separator
    if (pinnedItemsExisting && notPinnedItemsExisting && spearatorItemContainer == null)
    {
      // The new separator is added at the end and MoveToFront is left to put it in place.
      spearatorItemContainer = new RecentItem(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
      spearatorItemContainer.IsSeparator = true;
      _History.Add(spearatorItemContainer);
      if (!b) ResultListHelpers.MoveToFront(_History);
    }
    else if (spearatorItemContainer != null)
    {
      if (!pinnedItemsExisting || !notPinnedItemsExisting)
      {
        //remove
        _History.Remove(spearatorItemContainer);
      }
    }
    if (b) ResultListHelpers.MoveToFront(_History);
  }

  private void updateSeparator()
  {
    showCodeMapItems(true);
  }

  /// <summary>
  /// Opening the drop-down passes false, while a pin toggle passes true through updateSeparator.
  /// </summary>
  private void _GlobalHistory_RemoveItemsBelow(object sender, EventArgs e)
  {
    showCodeMapItems(false);
  }

  private void _GlobalHistory_ItemRightClick(object sender, EventArgs e)
  {
    try
    {
      updateSeparator();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// Puts the element at the front of the history. The containing name is the qualified name with
  /// the trailing "." and simple name cut off; for example, "Ns.Cls.Foo" with name "Foo" gives
  /// "Ns.Cls". An element whose qualified name equals its simple name gets no entry.
  /// </summary>
  private void addCodeMapItemToGlobalHistory(CodeModelElement element, string imageSource, string imageSourceScope, bool isPublic)
  {
    ItemContext item = new ItemContext();
    item.Element = element;
    // The info item is cleared before any check, so the list can end up empty even when no entry
    // is added.
    cleanFirstHistoryItem();
    item.ContainingName = string.Empty;
    if (!item.Element.GetQualifiedName().Equals(item.Element.GetName()))
    {
      item.ContainingName = item.Element.GetQualifiedName().Substring(0, item.Element.GetQualifiedName().Length - item.Element.GetName().Length - 1);
    }
    if (string.IsNullOrEmpty(item.ContainingName))
    {
      return;
    }
    RecentItem existing = null;
    try
    {
      // First throws when nothing matches, and the empty catch turns that into null.
      existing = _History.First(item.IsSameItem);
    }
    catch { }

    if (existing != null)
    {
      _History.Remove(existing);
    }
    bool historyFull = false;
    // At the limit the last item is dropped to make room, unless it is the separator; then the
    // list counts as full and no entry is added, though the project history is still updated.
    if (ResultListHelpers.CountVisibleItems(_History) >= globalHistoryCount)
    {
      if (_History.Last().IsSeparator)
      {
        historyFull = true;
      }
      else
      {
        _History.Remove(_History.Last());
      }
    }
    ProjectItem projectItem = item.Element.GetContext().GetProjectItem();
    if (!historyFull && projectItem != null)
    {
      Project project = null;
      try
      {
        project = projectItem.ContainingProject;
      }
      catch { }

      if (project != null)
      {
        // The entry is keyed by the same formatted symbol key that IsSameItem compares, and it
        // stores the project item's first file name.
        RecentItem ni = new RecentItem(SymbolKeyFormatter.FormatKey(item.Element), item.Element.GetName(), item.ContainingName, projectItem.ContainingProject.FullName, projectItem.FileNames[0]);
        ni.ImageSource = imageSource;
        ni.ImageSourceScope = imageSourceScope;
        ni.IsPublic = isPublic;
        _History.Add(ni);
        ResultListHelpers.TrimDisplayPaths(_History);
        ResultListHelpers.MoveToFront(_History);
      }
    }
    _GlobalHistory.UpdateProjectItemHistory(projectItem);
  }

  /// <summary>
  /// Only an empty list gets the info item.
  /// </summary>
  private void init_HistoryInformationItem()
  {
    if (_History.Count > 0)
    {
      return;
    }
    RecentItem ghi = new RecentItem(string.Empty, string.Empty, "CodeMAP and edit *global* history will appear here", string.Empty, string.Empty);
    ghi.ImageSource = "img\\info.ico";
    ghi.IsInfoItem = true;
    _History.Add(ghi);
  }
  /// <summary>
  /// removes the special info item
  /// </summary>
  private void cleanFirstHistoryItem()
  {
    // If any info item is present, the whole list is cleared, not only that item.
    RecentItem ni = null;
    try
    {
      ni = _History.First(h => h.IsInfoItem);
    }
    catch { }

    if (ni != null)
    {
      _History.Clear();
    }
  }

  /// <summary>
  /// This field holds the panel width last applied by SetPanelWidth.
  /// </summary>
  private double codeMapItem_CodeMap_Width;

  public FrameworkElement GetRootElement()
  {
    return _GlobalHistoryUI;
  }
  /// <summary>
  /// Only a panel docked left and not in auto-hide mode follows the zoom width; every other layout
  /// uses 150.
  /// </summary>
  public double GetPanelWidth()
  {
    if (_Side == DockSide.Left && !_AutoHideMode)
    {
      return codeMapItem_CodeMap_Width;
    }

    return 150;
  }
  public void SetPanelWidth(double w)
  {
    if (_Side == DockSide.Left && !_AutoHideMode)
    {
      codeMapItem_CodeMap_Width = w;
      _GlobalHistoryUI.Width = w;
    }
    else
    {
      codeMapItem_CodeMap_Width = 150;
      _GlobalHistoryUI.Width = 150;
    }
  }
  #endregion

  private sealed partial class ViewClosure
  {
    public CodeMapState.SelectionChangedEventArgs Args;
    public GlobalHistoryController Owner;
  }

  private sealed class ElementClosure
  {
    public CodeMapState.ElementActivatedEventArgs Args;
    public GlobalHistoryController Owner;
  }

  private sealed partial class ItemContext
  {
    public CodeModelElement Element;
    public string ContainingName;
  }

  private sealed partial class SignatureContext
  {
    public string TextBefore;
    public string TextAfter;
    public bool IsPublic;
    public ElementClosure Parent;
  }

  private sealed partial class ViewClosure
  {
    /// <summary>
    /// Runs on the panel's thread: the item the code map navigated to goes to the front of the
    /// history, with the icons it shows in the map.
    /// </summary>
    public void Apply()
    {
      try
      {
        CodeMapItem item = Args.Item;
        if (item == null || item.CodeElement == null)
        {
          return;
        }
        Owner.addCodeMapItemToGlobalHistory(item.CodeElement, item.ImageSource, item.ImageSourceScope, item.IsPublic);
      }
      catch (Exception ex)
      {
        DebugLog.LogException(ex);
      }
    }
  }

  private sealed partial class SignatureContext
  {
    /// <summary>
    /// Runs on the panel's thread: the activated element goes to the front of the history, with
    /// the declaration and access icons worked out for it.
    /// </summary>
    public void Apply()
    {
      try
      {
        Parent.Owner.addCodeMapItemToGlobalHistory(Parent.Args.Element, TextBefore, TextAfter, IsPublic);
      }
      catch (Exception ex)
      {
        DebugLog.LogException(ex);
      }
    }
  }

  private sealed partial class ItemContext
  {
    /// <summary>
    /// An entry stands for the element when it has the element's key.
    /// </summary>
    public bool IsSameItem(RecentItem candidate)
    {
      // Separators and the info item never match, and the keys are compared ordinally, so a
      // difference in case counts as a different item.
      return candidate != null && !candidate.IsSeparator && !candidate.IsInfoItem &&
        string.Equals(candidate.ID, SymbolKeyFormatter.FormatKey(Element), StringComparison.Ordinal);
    }
  }
}
