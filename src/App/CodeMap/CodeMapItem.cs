/*
 * Holds one node of a code-map tree shown in a WPF view. Each property setter raises a change
 * notification for binding, and the settings snapshot copied in the constructor decides sorting,
 * opacity and font behaviour. Nodes link upward through ParentItem, RegionItem and InterfaceItem
 * and downward through Items. Selection, cursor, favorite, mini-view and history setters push a
 * summary flag into the container, which runs the same setter again until a node with no container
 * is reached. Workbench nodes store project and file paths instead of a live element and look the
 * element up again on demand through ResolveCodeElement or OpenWorkbenchItem.
 */
namespace App.CodeMap {
  using System;
  using System.Collections.ObjectModel;
  using SyvoRix.CodeSMART.Features.CodeMap;
  using SyvoRix.CodeSMART.Features.CodeMap.Workbench;
  using SyvoRix.CodeSMART.Features.MethodBlockMarker.UI;
  using EnvDTE;
  using Microsoft.VisualStudio.Text.Editor;
  using System.Windows;
  /// <summary>
  /// Represents an item within the CODEmap.
  /// </summary>
  internal sealed class CodeMapItem : NotifyPropertyChangedBase {
    /// <summary>
    /// These readonly fields down to baseFontSize are copied from the settings in the constructor
    /// and never change afterwards. When settings is null they keep false, zero or the initializers
    /// shown, such as true, 30 and 12.
    /// </summary>
    private readonly bool groupByItemScope;
    private readonly bool placeRegionsAtTop;
    private readonly bool placeClassesAtTop;
    private readonly bool showDocComments;
    private readonly SortMethod sortOrder;
    private readonly global::Microsoft.VisualStudio.Text.Editor.ITextView textView;
    private readonly int maxLocalHistoryItems;
    /// <summary>
    /// Only picks the history icon variant in IconHistory.
    /// </summary>
    private readonly bool isDarkTheme;
    private readonly bool trackActiveItem;
    private readonly int darkTheme;
    /// <summary>
    /// This flag and tagCloudMinItemCount decide in HistoryLevel whether recent history items get
    /// an enlarged font.
    /// </summary>
    private readonly bool tagCloudStyleHistory = true;
    private readonly int tagCloudMinItemCount = 30;
    /// <summary>
    /// The size HistoryLevel scales from. FontSize goes back to this value whenever the enlargement
    /// does not apply.
    /// </summary>
    private readonly int baseFontSize = 12;
    /// <summary>
    /// Read only by HistoryLevel, for the total item count. It may be null, in which case the count
    /// is taken as zero.
    /// </summary>
    private readonly CodeMapController controller;
    private CodeContextKind language;
    private string text;
    private string displayText;
    private int copyNumber;
    /// <summary>
    /// This field and cachedIdQualifiedName record the inputs used to build cachedId, so Id can
    /// tell when its cache is stale.
    /// </summary>
    private int cachedIdCopyNumber;
    private string cachedIdQualifiedName;
    private bool hasToolTipDetail1;
    private string toolTipDetail1Title;
    private string toolTipDetail1Text;
    private bool hasToolTipDetail2;
    private string toolTipDetail2Title;
    private string toolTipDetail2Text;
    private string additionalTitleInfo;
    private string additionalTitleInfo2;
    private ItemColor classTypeItemColor = ItemColor.Blue;
    private double titleScaleX = 1d;
    private double titleScaleY = 1d;
    /// <summary>
    /// An empty string means Id has not been computed yet.
    /// </summary>
    private string cachedId = string.Empty;
    /// <summary>
    /// An empty string means ParameterList has not been filled yet, so the getter tries again on
    /// each read.
    /// </summary>
    private string parameterList = string.Empty;
    /// <summary>
    /// Scope part of the name-based sort key. IsClassType, IsPublic and IsRegion overwrite it with
    /// "a", "b" or "z". Compared as text, "a" comes before "b", then "y", then "z", so the default
    /// "y" falls between grouped items and items pushed to the bottom.
    /// </summary>
    private string sortKeyFieldScope = "y";
    /// <summary>
    /// Kind part of the name-based sort key. IsRegion sets it to "5", so regions follow every item
    /// left at "0" when the scope part is equal.
    /// </summary>
    private string sortKeyFieldKind = "0";
    private HighlightColor inCodeHighlightColor = HighlightColor.None;
    private bool hasChildren;
    private ObservableCollection<CodeMapItem> items;
    /// <summary>
    /// This is the logical parent. A node inside a region also has RegionItem set, and most upward
    /// propagation prefers RegionItem over this.
    /// </summary>
    private CodeMapItem parentItem;
    private bool isRootElement;
    private bool isInViewport;
    private bool isClassType;
    private CodeMapItemKind itemKind;


    private ScopeKind itemScope;
    private InstancingKind itemInstancing;
    private bool isLastHoveredWorkbenchContainer;

    private int fontSize;
    private int usageCount;
    private double usageLevel;
    private double historyHighlightKind;
    private bool shouldDisplayHoverTitleHighlight;
    private bool isLastHoveredClassItem;
    private bool isLastHoveredRegionOrInterfaceItem;
    private bool isExpanded;
    private bool isFromMetadata;
    private bool isPublic;
    private bool isItselfOrChildSelected;
    private bool isSelected;
    private bool isInSelection;
    private bool isMultiSelected;
    private bool isWithCursor;
    private bool isItselfOrChildWithCursor;
    private EnvDTE.ProjectItem projectItem;
    private double scale = 1d;
    private Visibility visibility;
    private CodeModelElement codeElement;
    private bool isDragIndicatorUp;
    private bool isDragIndicatorDn;
    private bool hasChildFavorite;
    private bool isFavorite;
    private bool isInMiniView;
    private bool isInHistoryMiniView;
    private bool isInLabeledMiniView;
    private bool isFlagged;
    private bool isFlaggedRed;
    private bool isFlaggedGreen;
    private bool isFlaggedYellow;
    private bool isFlaggedBlue;
    private bool isFlaggedPurple;
    private bool isFlaggedGray;
    private bool imageFavoriteVisible;
    private bool isInHistory;
    /// <summary>
    /// The value 100 means the item is not in history. HasChildInHistory and the container minimum
    /// in HistoryLevel test against it.
    /// </summary>
    private int historyLevel = 100;
    private bool hasChildInHistory;
    private int lastVisitedLine;
    private int lastVisitedChar;
    /// <summary>
    /// The lowest history level among descendants, with 100 meaning none. The
    /// ChildInHistoryTopLevel setter stores anything above 5 as 100.
    /// </summary>
    private int childInHistoryTopLevel = 100;
    /// <summary>
    /// Only read for class-type items and workbench containers. IsFullOpacity reports true for
    /// every other item.
    /// </summary>
    private bool isFullOpacity = true;
    private string imageSource = @"img\xmethod.ico";
    private string imageSourceScope = @"img\xscope-public.ico";
    private string imageSourceInstancing = @"img\xinstancing-instance.ico";
    /// <summary>
    /// Holds a Visibility name as text. CopyWorkbenchFrom and ApplyWorkbenchData set it to
    /// "Visible".
    /// </summary>
    private string imageVisibility = "Collapsed";
    private double imgOpacity = 0.5;
    private TrackingSpanPair namedBookmark;
    private bool isNamedBookmark;
    private bool isNamedBookmarksContainer;
    private CodeMapItem namedBookmarksContainer;
    private bool isWorkbenchItem;
    private bool isWorkbenchContainer;
    private bool isWorkbenchItemIndicator;
    private string workbenchItemPath = string.Empty;

    private string workbenchProjectFullName = string.Empty;

    private string workbenchProjectItemFileName = string.Empty;
    private bool isImplementedInterface;
    private CodeMapItem interfaceItem;
    private bool isRegion;
    private TrackedSpanNode region;
    private CodeMapItem regionItem;
    private global::Microsoft.VisualStudio.Text.ITrackingSpan regionExtent;
    private DateTime historyTimeStamp = new DateTime(1900, 1, 1, 0, 0, 0);

    /// <summary>
    /// Creates an item without settings, text or an Items collection. Every field keeps its
    /// declared default.
    /// </summary>
    private CodeMapItem() {
    }

    /// <summary>
    /// Copies the settings first so the later setters can use them. Then it sets the text (which
    /// also fills DisplayText), clears all links, collapses the item and gives it an empty Items
    /// collection. With null settings, fontSize stays 0 and baseFontSize stays 12 until
    /// HistoryLevel is set.
    /// </summary>
    public CodeMapItem(string text, CodeMapController controller, CodeMapSettings settings, global::Microsoft.VisualStudio.Text.Editor.ITextView textView, CodeContextKind language) {
      this.Language = language;
      this.controller = controller;
      if (settings != null) {
        this.darkTheme = settings.darkTheme;
        this.groupByItemScope = settings.groupByItemScope;
        this.placeRegionsAtTop = settings.placeRegionsAtTop;
        this.placeClassesAtTop = settings.placeClassesAtTop;
        this.showDocComments = settings.ShowDocComments();
        this.sortOrder = settings.sortOrder;
        this.maxLocalHistoryItems = settings.maxLocalHistoryItems;
        // isDarkTheme is true only when the theme setting equals 6.
        this.isDarkTheme = settings.theme == 6;
        this.trackActiveItem = settings.TrackActiveItem();
        this.tagCloudStyleHistory = settings.TagCloudStyleHistory();
        this.tagCloudMinItemCount = settings.TagCloudStyleHistoryMinItemCount();
        // The chained assignment starts FontSize and the base size at the same configured value.
        this.baseFontSize = this.fontSize = settings.FontSize;
      }

      this.textView = textView;
      this.Text = text;
      this.ProjectItem = null;
      this.InterfaceItem = null;
      this.RegionItem = null;
      this.ParentItem = null;
      this.Visibility = Visibility.Collapsed;
      // Items must exist before any child runs propagation, because the sibling scans loop over
      // container.Items.
      this.Items = new ObservableCollection<CodeMapItem>();
      this.ItemKind = CodeMapItemKind._Unknown;
      this.ItemInstancing = default(InstancingKind);
    }

    /// <summary>
    /// This has no change notification. BuildToolTip passes it to the signature formatter, and
    /// TrimDocComment reads it.
    /// </summary>
    public CodeContextKind Language { get => this.language; set => this.language = value; }

    public ItemColor ClassTypeItemColor {
      get {
        return this.classTypeItemColor;
      }

      set {
        this.classTypeItemColor = value;
        this.RaisePropertyChanged("ClassTypeItemColor");
      }
    }

    public double TitleScaleX {
      get {
        return this.titleScaleX;
      }

      set {
        this.titleScaleX = value;
        this.RaisePropertyChanged("TitleScaleX");
      }
    }

    public double TitleScaleY {
      get {
        return this.titleScaleY;
      }

      set {
        this.titleScaleY = value;
        this.RaisePropertyChanged("TitleScaleY");
      }
    }

    public string Text {
      get {
        return this.text;
      }

      set {
        this.text = value;
        this.RaisePropertyChanged("Text");
        // Setting Text always overwrites DisplayText, so a custom DisplayText must be assigned
        // after Text.
        this.DisplayText = value;
      }
    }

    public string DisplayText { get => this.displayText; set { this.displayText = value; RaisePropertyChanged(nameof(this.DisplayText)); } }
    /// <summary>
    /// This has no change notification. Id appends it so that items sharing one element key still
    /// get distinct ids.
    /// </summary>
    public int CopyNumber { get => this.copyNumber; set => this.copyNumber = value; }

    /// <summary>
    /// The id is rebuilt only when there is no cached value, the copy number changed, or the
    /// element's qualified name changed. Otherwise the cached string is returned. An item without
    /// an element returns its Text, and nothing is cached, so cachedId stays empty.
    /// </summary>
    public string Id {
      get {
        if (this.cachedId.Length == 0 || this.cachedIdCopyNumber != this.CopyNumber || this.cachedIdQualifiedName != this.CodeElement.GetQualifiedName()) {
          if (this.CodeElement == null) {
            return this.Text;
          }

          var id = SymbolKeyFormatter.FormatKey(this.CodeElement);
          // For example, a formatted key "K" with CopyNumber 0 gives "K", and with CopyNumber 2
          // gives "K~2".
          this.cachedId = this.CopyNumber == 0 ? id : string.Format("{0}~{1}", id, this.CopyNumber);
          this.cachedIdCopyNumber = this.CopyNumber;
          this.cachedIdQualifiedName = this.CodeElement.GetQualifiedName();
        }

        return this.cachedId;
      }
    }

    /// <summary>
    /// Fills only the first tooltip detail and never touches the second. The first matching case
    /// wins, in this order: region, implemented interface, workbench item, workbench container,
    /// item with an element, then the plain-text fallback. An element whose kind matches none of
    /// the inner branches leaves the detail as it was.
    /// </summary>
    public void BuildToolTip() {
      if (this.IsRegion) {
        // A region's tooltip lists each direct child on its own line, using the child's kind
        // label, display text and extra title info.
        var members = string.Empty;
        foreach (var item in this.Items) {
          var parms = string.Empty;
          if (item.AdditionalTitleInfo != null) {
            parms = item.AdditionalTitleInfo;
          }

          // A non-empty extra title info is prefixed with a space before cleanup. For example, "(
          // )" becomes " ( )" and then " ()", and a doubled space before " : " is collapsed to one
          // space.
          if (parms.Length > 0) {
            parms = " " + parms;

            // correct method output following output parameter removal:
            parms = parms.Replace("( )", "()");
            parms = parms.Replace("  : ", " : ");
          }

          // A non-empty label gets ": " appended. For example, a method child "Run" with info
          // "(int)" produces the line "method: Run (int)".
          var itemKind = item.GetKindLabel();
          if (itemKind.Length > 0) {
            itemKind += ": ";
          }

          // A newline is added only between entries, so the text has no leading or trailing
          // newline.
          members += (members.Length > 0 ? "\n" : "") + itemKind + item.DisplayText + parms;
        }

        this.ToolTipDetail1Title = "Region Contents:";
        this.ToolTipDetail1Text = members;
        this.HasToolTipDetail1 = true;
      } else if (this.IsImplementedInterface) {
        this.ToolTipDetail1Title = "Details:";
        this.ToolTipDetail1Text = this.DisplayText + " interface implementation";
        this.HasToolTipDetail1 = true;
      } else if (this.IsWorkbenchItem) {
        this.ToolTipDetail1Title = "Location:";
        this.ToolTipDetail1Text = this.WorkbenchItemPath;
        this.HasToolTipDetail1 = true;
      } else if (this.IsWorkbenchContainer) {
        this.ToolTipDetail1Title = "Details:";
        this.ToolTipDetail1Text = "Hosts solution-wide shortcuts to CodeMAP items";
        this.HasToolTipDetail1 = true;
      } else if (this.CodeElement != null) {
        // Members that have a callable or property signature show the formatted signature, with an
        // empty final argument.
        if (this.CodeElement.GetKind() == CodeElementKind.Function || this.CodeElement.GetKind() == CodeElementKind.Constructor || this.CodeElement.GetKind() == CodeElementKind.Destructor || this.CodeElement.GetKind() == CodeElementKind.Property || this.CodeElement.GetKind() == CodeElementKind.Operator || this.CodeElement.GetKind() == CodeElementKind.DeclareDecl) {
          this.ToolTipDetail1Title = "Signature:";
          this.ToolTipDetail1Text = new SignatureFormatter().FormatSignature(this.CodeElement, this.Language, "");

          // For properties, the text from the first "{" of AdditionalTitleInfo is appended. For
          // example, info ": int { get; set; }" adds " { get; set; }" after the signature.
          if (this.CodeElement.GetKind() == CodeElementKind.Property) {
            var ptr = this.AdditionalTitleInfo;
            if (!string.IsNullOrEmpty(ptr)) {
              var propIndex = ptr.IndexOf("{", StringComparison.Ordinal);
              if (propIndex != -1) {
                this.ToolTipDetail1Text += " " + ptr.Substring(propIndex);
              }
            }
          }

          this.HasToolTipDetail1 = true;
        } else if (this.CodeElement.GetIsImplicit()) {
          this.ToolTipDetail1Title = "Definition:";
          this.ToolTipDetail1Text = new SignatureFormatter().FormatDescription(this.CodeElement, this.Language, this.AdditionalTitleInfo, "");
          this.HasToolTipDetail1 = true;
        } else if (this.CodeElement.GetKind() == CodeElementKind.Field) {
          this.ToolTipDetail1Title = "Definition:";
          this.ToolTipDetail1Text = new SignatureFormatter().FormatEnumMember(this.CodeElement);
          this.HasToolTipDetail1 = true;
        } else if (this.CodeElement.GetKind() == CodeElementKind.Event) {
          this.ToolTipDetail1Title = "Definition:";
          this.ToolTipDetail1Text = new SignatureFormatter().FormatVariable(this.CodeElement);
          this.HasToolTipDetail1 = true;
        }
      } else {
        // With neither flags nor an element, the title has no trailing colon and the text is the
        // raw Text.
        this.ToolTipDetail1Title = "Details";
        this.ToolTipDetail1Text = this.Text;
        this.HasToolTipDetail1 = true;
      }
    }

    /// <summary>
    /// The region and interface flags win over the element kind. An item without an element gets an
    /// empty label. Kinds not listed fall back to "class-type" when IsClassType is set, and to an
    /// empty string otherwise. BuildToolTip uses this label as the line prefix in region listings.
    /// </summary>
    public string GetKindLabel() {
      if (this.IsRegion) {
        return "region";
      }
      else if (this.IsImplementedInterface) {
        return "interface";
      }
      else if (this.CodeElement == null) {
        return string.Empty;
      }

      switch (this.CodeElement.GetKind()) {
        case CodeElementKind.Property: {
          return "property";
        }

        case CodeElementKind.Function: {
          return "method";
        }

        case CodeElementKind.Constructor: {
          return "constructor";
        }

        case CodeElementKind.Destructor: {
          return "destructor";
        }

        case CodeElementKind.Operator: {
          return "operator";
        }

        case CodeElementKind.Class: {
          return "class";
        }

        case CodeElementKind.Struct: {
          return "struct";
        }

        case CodeElementKind.Enum: {
          return "enum";
        }

        case CodeElementKind.Delegate: {
          return "delegate";
        }

        case CodeElementKind.Module: {
          return "module";
        }

        case CodeElementKind.Namespace: {
          return "namespace";
        }

        // Field elements are labelled "variable", not "field".
        case CodeElementKind.Field: {
          return "variable";
        }

        case CodeElementKind.Event: {
          return "event";
        }

        default:
          return this.IsClassType ? "class-type" : string.Empty;
      }
    }

    public bool HasToolTipDetail1 { get => this.hasToolTipDetail1; set { this.hasToolTipDetail1 = value; RaisePropertyChanged(nameof(this.HasToolTipDetail1)); } }

    public string ToolTipDetail1Title { get => this.toolTipDetail1Title; set { this.toolTipDetail1Title = value; RaisePropertyChanged(nameof(this.ToolTipDetail1Title)); } }

    public string ToolTipDetail1Text { get => this.toolTipDetail1Text; set { this.toolTipDetail1Text = value; RaisePropertyChanged(nameof(this.ToolTipDetail1Text)); } }

    public bool HasToolTipDetail2 { get => this.hasToolTipDetail2; set { this.hasToolTipDetail2 = value; RaisePropertyChanged(nameof(this.HasToolTipDetail2)); } }

    public string ToolTipDetail2Title { get => this.toolTipDetail2Title; set { this.toolTipDetail2Title = value; RaisePropertyChanged(nameof(this.ToolTipDetail2Title)); } }

    public string ToolTipDetail2Text { get => this.toolTipDetail2Text; set { this.toolTipDetail2Text = value; RaisePropertyChanged(nameof(this.ToolTipDetail2Text)); } }

    /// <summary>
    /// Returns empty when doc comments are switched off or the input is null or empty. C++ comments
    /// are returned untouched. Other languages lose their first five and last six characters, and
    /// the remaining ends are trimmed of whitespace.
    /// </summary>
    private string TrimDocComment(string comment) {
      if (!this.showDocComments || string.IsNullOrEmpty(comment)) {
        return string.Empty;
      }

      var ptr = comment;
      if (this.Language != CodeContextKind.CPP) {
        try {
          // An empty char array makes TrimStart and TrimEnd trim whitespace. If either Substring
          // fails, the exception is swallowed and the text from before that step is returned. A
          // 4-character input comes back unchanged. An 8-character input fails on the second step
          // and returns its last 3 characters.
          ptr = ptr.Substring(5).TrimStart(new char[0]);
          ptr = ptr.Substring(0, ptr.Length - 6).TrimEnd(new char[0]);
        }
        catch {
        }
      }

      return ptr;
    }

    public string AdditionalTitleInfo { get => this.additionalTitleInfo; set { this.additionalTitleInfo = value; RaisePropertyChanged(nameof(this.AdditionalTitleInfo)); } }

    public string AdditionalTitleInfo2 {
      get {
        return this.additionalTitleInfo2;
      }

      set {
        this.additionalTitleInfo2 = value;
        this.RaisePropertyChanged("AdditionalTitleInfo2");
      }
    }

    /// <summary>
    /// Yields "img\history.png", or "img\historyD.png" for the dark theme.
    /// </summary>
    public string IconHistory => @"img\history" + (this.isDarkTheme ? "D" : "") + ".png";

    public string ParameterList {
      get {
        // Filled lazily, and only for functions, constructors and destructors. For those, the
        // element is read as a MemberSignature and its tokens are joined as type names. The result
        // is cached once it is non-empty. Other kinds return an empty string.
        if (this.parameterList.Length == 0 && this.CodeElement != null) {
          if (this.CodeElement.GetKind() == CodeElementKind.Function || this.CodeElement.GetKind() == CodeElementKind.Constructor || this.CodeElement.GetKind() == CodeElementKind.Destructor) {
            MemberSignature signature = this.CodeElement as MemberSignature;
            this.parameterList = CodeTextHelpers.JoinTypeNames(signature.GetTokens());
          }
        }

        return this.parameterList;
      }

      set {
        this.parameterList = value;
        this.RaisePropertyChanged("AdditionalTitleInfo");
      }
    }

    /// <summary>
    /// Generate sort key based on prefix and sort fields
    /// </summary>
    public string SortKey {
      // Returns fixed prefixes for containers and indicators. Workbench items sort by text. With
      // the ScopeAndRegionNameOnly setting, the key is scope, kind and text, so a public method
      // "Run" with grouping on gives "_b_0_Run". Otherwise the key is the source position.
      get {
        // "___a" is a prefix of "___aaa", so a workbench indicator orders before a workbench or
        // bookmark container.
        if (this.IsNamedBookmarksContainer || this.IsWorkbenchContainer) {
          return "___aaa";
        }
        else if (this.IsWorkbenchItemIndicator) {
          return "___a";
        }
        else if (this.IsWorkbenchItem) {
          //// Sort alphabetically (top-level names-only container, indicator always sorts to top of a container)
          return this.text;
        }
        else if ((int)this.sortOrder == (int)SortMethod.ScopeAndRegionNameOnly) {
          //// Sort by textual definition
          return string.Format("_{0}_{1}_{2}", this.sortKeyFieldScope, this.sortKeyFieldKind, this.text);
        }
        else {
          //// Sort by position (default)
          CodeMapItem item = this;
          var num = 0;
          //// (optional) Redirect location to parent/region for sorting purposes
          if (item.IsRegion) {
            // A region's position is the start of its tracking span in the current snapshot of the
            // text view's buffer. This requires textView and RegionExtent to be set.
            num = item.RegionExtent.GetStartPoint(this.textView.TextBuffer.CurrentSnapshot).Position;
          }
          else {
            // An implemented-interface node has no element of its own, so it borrows the position
            // of its first child.
            if (item.IsImplementedInterface && item.Items.Count > 0) {
              item = item.Items[0];
            }

            if (item.CodeElement != null) {
              num = item.CodeElement.GetElementSpan().Start;
            }
          }

          //// Position
          if (num == 0) {
            // An item with no position gets the bare "_ZZ", which orders before every padded key.
            return "_ZZ";
          }

          // Padding to ten digits makes text order match number order. For example, position 1234
          // gives "_ZZ0000001234", which sorts before position 56789 as "_ZZ0000056789".
          return string.Format("{0}{1:0000000000}", "_ZZ", num);
        }
      }
    }

    /// <summary>
    /// IsClassType, IsPublic and IsRegion each write this field, so the setter that runs last
    /// decides the value.
    /// </summary>
    public string SortKeyField_Scope { get => this.sortKeyFieldScope; set => this.sortKeyFieldScope = value; }

    public string SortKeyField_Kind { get => this.sortKeyFieldKind; set => this.sortKeyFieldKind = value; }

    public bool HasChildren {
      get {
        return this.hasChildren;
      }

      set {
        this.hasChildren = value;
        this.RaisePropertyChanged("HasChildren");
      }
    }

    public ObservableCollection<CodeMapItem> Items {
      get {
        return this.items;
      }

      set {
        this.items = value;
        this.RaisePropertyChanged("Items");
      }
    }

    /// <summary>
    /// This has no change notification. It is the upward link that the propagating setters follow
    /// when RegionItem is null.
    /// </summary>
    public CodeMapItem ParentItem { get => this.parentItem; set => this.parentItem = value; }

    public HighlightColor InCodeHighlightColor {
      get {
        return this.inCodeHighlightColor;
      }

      set {
        this.inCodeHighlightColor = value;
        this.RaisePropertyChanged("InCodeHighlightColor");
      }
    }

    public bool IsRootElement { get => this.isRootElement; set { this.isRootElement = value; RaisePropertyChanged(nameof(this.IsRootElement)); } }

    public bool IsInViewport { get => this.isInViewport; set { this.isInViewport = value; RaisePropertyChanged(nameof(this.IsInViewport)); } }

    public bool IsClassType {
      get {
        return this.isClassType;
      }

      set {
        this.isClassType = value;
        this.RaisePropertyChanged("IsClassType");
        // The scope key changes only when the flag is set to true. Setting it to false leaves the
        // earlier scope value in place.
        if (value) {
          this.SortKeyField_Scope = this.placeClassesAtTop ? "a" : "z";
        }

        // Only a top-level class type (one whose parent is not a class type) gets opacity
        // tracking. It is full while the item holds the cursor or is the last hovered class item.
        if (this.trackActiveItem & value && (this.parentItem == null || !this.parentItem.IsClassType)) {
          this.IsFullOpacity = this.isWithCursor |   this.isLastHoveredClassItem;
        }
      }
    }

    public CodeMapItemKind ItemKind { get => this.itemKind; set => this.itemKind = value; }


    public ScopeKind ItemScope { get => this.itemScope; set => this.itemScope = value; }

    public InstancingKind ItemInstancing { get => this.itemInstancing; set => this.itemInstancing = value; }

    public bool IsLastHoveredWorkbenchContainer {
      get {
        return this.isLastHoveredWorkbenchContainer;
      }

      set {
        this.isLastHoveredWorkbenchContainer = value;
        this.RaisePropertyChanged("IsLastHoveredWorkbenchContainer");
        // The opacity of a workbench container follows the hover flag. IsFullOpacity ignores this
        // for items that are neither class types nor workbench containers.
        if (this.trackActiveItem) {
          this.IsFullOpacity = this.isLastHoveredWorkbenchContainer;
        }
      }
    }


    /// <summary>
    /// Could be updated on the fly
    /// </summary>
    public int FontSize {
      // HistoryLevel overwrites this value every time it is set, so a size set here lasts only
      // until the next history update.
      get {
        return this.fontSize;
      }

      set {
        this.fontSize = value;
        this.RaisePropertyChanged("FontSize");
      }
    }


    public int UsageCount {
      get {
        return this.usageCount;
      }

      set {
        this.usageCount = value;
        this.RaisePropertyChanged("UsageCount");
      }
    }


    public double UsageLevel {
      get {
        return this.usageLevel;
      }

      set {
        this.usageLevel = value;
        this.RaisePropertyChanged("UsageLevel");
      }
    }


    public double HistoryHighlightKind { get => this.historyHighlightKind; set { this.historyHighlightKind = value; RaisePropertyChanged(nameof(this.HistoryHighlightKind)); } }


    public bool ShouldDisplayHoverTitleHighlight {
      get {
        return this.shouldDisplayHoverTitleHighlight;
      }

      set {
        this.shouldDisplayHoverTitleHighlight = value;
        this.RaisePropertyChanged("ShouldDisplayHoverTitleHighlight");
      }
    }


    public bool IsLastHoveredClassItem {
      get {
        return this.isLastHoveredClassItem;
      }

      set {
        this.isLastHoveredClassItem = value;
        this.RaisePropertyChanged("IsLastHoveredClassItem");
        // Hovering always forces full opacity. Leaving restores cursor-based opacity, but only for
        // items whose parent is not a class type.
        if (this.trackActiveItem) {
          //// Keep 100% opacity for formatted items while hovering over class type item
          if (this.isLastHoveredClassItem) {
            this.IsFullOpacity = true;
          }
          else if (this.parentItem == null || !this.parentItem.IsClassType) {
            this.IsFullOpacity = this.isWithCursor;
          }
        }
      }
    }


    public bool IsLastHoveredRegionOrInterfaceItem { get => this.isLastHoveredRegionOrInterfaceItem; set { this.isLastHoveredRegionOrInterfaceItem = value; RaisePropertyChanged(nameof(this.IsLastHoveredRegionOrInterfaceItem)); } }

    public bool IsExpanded { get => this.isExpanded; set { this.isExpanded = value; RaisePropertyChanged(nameof(this.IsExpanded)); } }

    public bool IsFromMetadata { get => this.isFromMetadata; set { this.isFromMetadata = value; RaisePropertyChanged(nameof(this.IsFromMetadata)); } }

    public bool IsPublic {
      get {
        return this.isPublic;
      }

      set {
        this.isPublic = value;
        this.RaisePropertyChanged("IsPublic");
        // A public item moves to scope "b" only when grouping by scope is on. Setting false leaves
        // the scope unchanged.
        if (this.groupByItemScope & value) {
          this.SortKeyField_Scope = "b";
        }
      }
    }


    /// <summary>
    /// Identifies if this item is the current selected one or one of its children is
    /// </summary>
    public bool IsItselfOrChildSelected {
      // Setting true marks the region item (or, failing that, the parent) and climbs the same way
      // to the top. Setting false clears the container only when none of its children is selected
      // or is a class or region that still has a selected descendant. For example, selecting
      // method M in region R of class C marks M, R and C.
      get {
        return this.isItselfOrChildSelected;
      }

      set {
        this.isItselfOrChildSelected = value;

        //// Update root elements
        if (this.ParentItem != null || this.RegionItem != null) {
          if (this.isItselfOrChildSelected) {
            (this.RegionItem ?? this.ParentItem).IsItselfOrChildSelected = true;
          }
          else {
            var updateParent = true;
            // The scan includes this item. IsSelected stores its own field before calling here, so
            // a deselected item no longer counts itself.
            foreach (CodeMapItem child in
              this.RegionItem == null ? this.ParentItem.Items : this.RegionItem.Items) {
              if (((child.IsClassType || child.IsRegion) && child.IsItselfOrChildSelected) || child.IsSelected) {
                updateParent = false;
                break;
              }
            }

            // The container setter runs again here, so clearing can cascade up several levels when
            // each ancestor is left with nothing selected.
            if (updateParent) {
              (this.RegionItem ?? this.ParentItem).IsItselfOrChildSelected = false;
            }
          }
        }

        this.RaisePropertyChanged("IsItselfOrChildSelected");
      }
    }


    public bool IsSelected {
      get {
        return this.isSelected;
      }

      set {
        // The field is written before the two propagating setters run, because the upward sibling
        // scan reads IsSelected.
        this.isSelected = value;
        this.IsItselfOrChildSelected = value;
        this.IsInSelection = value;

        //// Propagate to all child items
        this.PropagateSelection(this);

        this.RaisePropertyChanged("IsSelected");
      }
    }

    /// <summary>
    /// Walks every descendant depth first, using the starting item's isInSelection flag. When that
    /// flag is true, every descendant is marked in the selection. When it is false, only
    /// descendants that are not themselves selected are cleared.
    /// </summary>
    private void PropagateSelection(CodeMapItem item) {
      if (item.Items != null) {
        foreach (CodeMapItem child in item.Items) {
          if (this.isInSelection) {
            child.IsInSelection = true;
          }
          else if (!child.IsSelected) {
            child.IsInSelection = false;
          }

          this.PropagateSelection(child);
        }
      }
    }


    public bool IsInSelection { get => this.isInSelection; set { this.isInSelection = value; RaisePropertyChanged(nameof(this.IsInSelection)); } }

    public bool IsMultiSelected { get => this.isMultiSelected; set { this.isMultiSelected = value; RaisePropertyChanged(nameof(this.IsMultiSelected)); } }

    public bool IsWithCursor {
      get {
        return this.isWithCursor;
      }

      set {
        this.isWithCursor = value;
        this.IsItselfOrChildWithCursor = value;
        this.RaisePropertyChanged("IsWithCursor");
        // Re-raising TitleScaleX makes the title scale binding evaluate again whenever the cursor
        // moves onto or off this item.
        if (this.trackActiveItem) {
          this.RaisePropertyChanged("TitleScaleX");
        }

        // While the cursor is on a class type it stays at full opacity. When the cursor leaves, a
        // top-level class type goes back to its hover state and a workbench container to its own
        // hover flag.
        if (this.trackActiveItem) {
          //// Keep 100% opacity for formatted items while this item has cursor
          if (this.isWithCursor) {
            if (this.isClassType) {
              this.IsFullOpacity = true;
            }
          }
          else if (this.isClassType) {
            //// Set formatted items back to their hover opacity when cursor moved away
            if (this.parentItem == null || !this.parentItem.IsClassType) {
              this.IsFullOpacity = this.isLastHoveredClassItem;
            }
          }
          else if (this.isWorkbenchContainer) {
            this.IsFullOpacity = this.isLastHoveredWorkbenchContainer;
          }
        }
      }
    }


    /// <summary>
    /// Identifies if this item is the one with cursor under mouse or one of its children is
    /// </summary>
    public bool IsItselfOrChildWithCursor {
      // Follows the same upward rule as IsItselfOrChildSelected, using the cursor flags. Setting
      // true climbs through region or parent to the top. Setting false clears a container only
      // when none of its children has the cursor or holds it in a class or region descendant.
      get {
        return this.isItselfOrChildWithCursor;
      }

      set {
        this.isItselfOrChildWithCursor = value;

        //// Update root elements
        if (this.ParentItem != null || this.RegionItem != null) {
          if (this.isItselfOrChildWithCursor) {
            (this.RegionItem ?? this.ParentItem).IsItselfOrChildWithCursor = true;
          }
          else {
            var updateParent = true;
            foreach (CodeMapItem child in
              this.RegionItem == null ? this.ParentItem.Items : this.RegionItem.Items) {
              if (((child.IsClassType || child.IsRegion) && child.IsItselfOrChildWithCursor) || child.IsWithCursor) {
                updateParent = false;
                break;
              }
            }

            if (updateParent) {
              (this.RegionItem ?? this.ParentItem).IsItselfOrChildWithCursor = false;
            }
          }
        }

        this.RaisePropertyChanged("IsItselfOrChildWithCursor");
      }
    }


    /// <summary>
    /// Fully qualified path, for display purposes, with regions delimited with #
    /// </summary>
    public string Path {
      get {
        var name = this.Text;

        try {
          // The interface name is added directly, not through its Path. The chain then continues
          // from the region or the parent.
          if (this.InterfaceItem != null) {
            name = this.InterfaceItem.Text + "#" + name;
          }

          if (this.RegionItem != null) {
            name = this.RegionItem.Path + "#" + name;
          }
          else if (this.ParentItem != null) {
            name = this.ParentItem.Path + "#" + name;
          }
        }
        catch (Exception ex) {
          DebugLog.LogException(ex);
        }

        return name;
      }
    }


    /// <summary>
    /// Associated ProjectItem
    /// </summary>
    public ProjectItem ProjectItem { get => this.projectItem; set => this.projectItem = value; }


    public double Scale { get => this.scale; set { this.scale = value; RaisePropertyChanged(nameof(this.Scale)); } }


    public Visibility Visibility {
      get {
        return this.visibility;
      }

      set {
        this.visibility = value;
        this.RaisePropertyChanged("Visibility");
      }
    }


    /// <summary>
    /// This has no change notification. ResolveCodeElement and CopyWorkbenchFrom also fill it.
    /// </summary>
    public CodeModelElement CodeElement { get => this.codeElement; set => this.codeElement = value; }


    public bool IsDragIndicatorUp { get => this.isDragIndicatorUp; set { this.isDragIndicatorUp = value; RaisePropertyChanged(nameof(this.IsDragIndicatorUp)); } }


    public bool IsDragIndicatorDn { get => this.isDragIndicatorDn; set { this.isDragIndicatorDn = value; RaisePropertyChanged(nameof(this.IsDragIndicatorDn)); } }


    /// <summary>
    /// Set by the child to propagate favorite location to the top or a region for visual indication on collapsed class-type or region container
    /// </summary>
    public bool HasChildFavorite {
      // Does nothing upward unless ParentItem is set. Setting true marks the region item or the
      // parent, and this repeats up the tree. Setting false clears the container only when no
      // child is a favorite and no class or region child still reports a favorite descendant.
      get {
        return this.hasChildFavorite;
      }

      set {
        this.hasChildFavorite = value;

        //// Update root only
        if (this.ParentItem != null) {
          if (this.hasChildFavorite) {
            if (this.RegionItem != null) {
              this.RegionItem.HasChildFavorite = true;
            }
            else if (this.ParentItem != null) {
              this.ParentItem.HasChildFavorite = true;
            }
          }
          else {
            var container = this.RegionItem ?? this.ParentItem;
            var setParent = true;
            foreach (CodeMapItem child in container.Items) {
              if (((child.IsClassType || child.IsRegion) && child.HasChildFavorite) || child.IsFavorite) {
                setParent = false;
                break;
              }
            }

            if (setParent) {
              if (this.RegionItem != null) {
                this.RegionItem.HasChildFavorite = false;
              }
              else if (this.ParentItem != null) {
                this.ParentItem.HasChildFavorite = false;
              }
            }
          }
        }

        this.RaisePropertyChanged("HasChildFavorite");
      }
    }


    public bool IsFavorite {
      get {
        return this.isFavorite;
      }

      set {
        this.isFavorite = value;

        //// Update root only
        if (this.isFavorite) {
          // A favorite marks the region item if there is one, otherwise the parent. The
          // container's own HasChildFavorite setter then carries the mark further up.
          if (this.RegionItem != null) {
            this.RegionItem.HasChildFavorite = true;
          }
          else if (this.ParentItem != null) {
            this.ParentItem.HasChildFavorite = true;
          }
        }
        else {
          // When the flag is cleared, the container is left marked while any sibling is a favorite
          // or is a class or region holding one. With no container, nothing propagates.
          var container = this.RegionItem ?? this.ParentItem;
          if (container != null) {
            var setParent = true;
            foreach (CodeMapItem child in container.Items) {
              if (((child.IsClassType || child.IsRegion) && child.HasChildFavorite) || child.IsFavorite) {
                setParent = false;
                break;
              }
            }

            if (setParent) {
              if (this.RegionItem != null) {
                this.RegionItem.HasChildFavorite = false;
              }
              else if (this.ParentItem != null) {
                this.ParentItem.HasChildFavorite = false;
              }
            }
          }
        }

        this.RaisePropertyChanged("IsFavorite");
      }
    }

    /// <summary>
    /// The precedence here is region, then interface, then parent. The favorite, selection and
    /// cursor setters skip the interface link.
    /// </summary>
    public CodeMapItem ParentContainer => this.RegionItem ?? this.InterfaceItem ?? this.ParentItem;


    /// <summary>
    /// Set by the child to update parent mini view state for visual indication on collapsed class-type or region container
    /// </summary>
    public bool IsInMiniView {
      // Only a real change does anything, which also stops the upward recursion at a container
      // already in the requested state. Turning on marks the container. Turning off clears it when
      // no direct child is still in the mini view, because each child's flag already covers its
      // own descendants.
      get {
        return this.isInMiniView;
      }

      set {
        if (this.isInMiniView != value) {
          this.isInMiniView = value;

          //// Update root only
          var container = this.RegionItem ?? this.InterfaceItem ?? this.ParentItem;
          if (container != null) {
            if (value) {
              container.IsInMiniView = true;
            }
            else {
              var setParent = true;
              foreach (CodeMapItem child in container.Items) {
                if (child.IsInMiniView) {
                  setParent = false;
                  break;
                }
              }

              if (setParent) {
                container.IsInMiniView = false;
              }
            }
          }

          this.RaisePropertyChanged("IsInMiniView");
        }
      }
    }


    /// <summary>
    /// Set by the child to update parent minimap visibility for visual indication on collapsed class-type or region container
    /// </summary>
    public bool IsInHistoryMiniView {
      // Same upward rule as IsInMiniView, for the history mini view. IsInHistory drives it.
      get {
        return this.isInHistoryMiniView;
      }

      set {
        if (this.isInHistoryMiniView != value) {
          this.isInHistoryMiniView = value;

          //// Update root only
          var container = this.RegionItem ?? this.InterfaceItem ?? this.ParentItem;
          if (container != null) {
            if (value) {
              container.IsInHistoryMiniView = true;
            }
            else {
              var setParent = true;
              foreach (CodeMapItem child in container.Items) {
                if (child.IsInHistoryMiniView) {
                  setParent = false;
                  break;
                }
              }

              if (setParent) {
                container.IsInHistoryMiniView = false;
              }
            }
          }

          this.RaisePropertyChanged("IsInHistoryMiniView");
        }
      }
    }


    /// <summary>
    /// Set by the child to update parent labeled mini view state for visual indication on collapsed class-type or region container
    /// </summary>
    public bool IsInLabeledMiniView {
      // Same upward rule as IsInMiniView, for the labeled mini view. IsFlagged drives it.
      get {
        return this.isInLabeledMiniView;
      }

      set {
        if (this.isInLabeledMiniView != value) {
          this.isInLabeledMiniView = value;

          //// Update root only
          var container = this.RegionItem ?? this.InterfaceItem ?? this.ParentItem;
          if (container != null) {
            if (value) {
              container.IsInLabeledMiniView = true;
            }
            else {
              var setParent = true;
              foreach (CodeMapItem child in container.Items) {
                if (child.IsInLabeledMiniView) {
                  setParent = false;
                  break;
                }
              }

              if (setParent) {
                container.IsInLabeledMiniView = false;
              }
            }
          }

          this.RaisePropertyChanged("IsInLabeledMiniView");
        }
      }
    }


    /// <summary>
    /// Flagging mirrors straight into the labeled mini view, so flagged items also show in their
    /// collapsed containers.
    /// </summary>
    public bool IsFlagged {
      get {
        return this.isFlagged;
      }

      set {
        this.isFlagged = value;
        this.IsInLabeledMiniView = value;
        this.RaisePropertyChanged("IsFlagged");
      }
    }


    public bool IsFlaggedRed {
      get {
        return this.isFlaggedRed;
      }

      set {
        // Only a real change is applied. IsFlagged then takes the value of whichever color flag
        // changed last.
        if (this.isFlaggedRed != value) {
          this.isFlaggedRed = value;
          this.RaisePropertyChanged("IsFlaggedRed");
          this.IsFlagged = value;
        }
      }
    }


    public bool IsFlaggedGreen {
      get {
        return this.isFlaggedGreen;
      }

      set {
        if (this.isFlaggedGreen != value) {
          this.isFlaggedGreen = value;
          this.RaisePropertyChanged("IsFlaggedGreen");
          this.IsFlagged = value;
        }
      }
    }


    public bool IsFlaggedYellow {
      get {
        return this.isFlaggedYellow;
      }

      set {
        if (this.isFlaggedYellow != value) {
          this.isFlaggedYellow = value;
          this.RaisePropertyChanged("IsFlaggedYellow");
          this.IsFlagged = value;
        }
      }
    }


    public bool IsFlaggedBlue {
      get {
        return this.isFlaggedBlue;
      }

      set {
        if (this.isFlaggedBlue != value) {
          this.isFlaggedBlue = value;
          this.RaisePropertyChanged("IsFlaggedBlue");
          this.IsFlagged = value;
        }
      }
    }


    public bool IsFlaggedPurple {
      get {
        return this.isFlaggedPurple;
      }

      set {
        if (this.isFlaggedPurple != value) {
          this.isFlaggedPurple = value;
          this.RaisePropertyChanged("IsFlaggedPurple");
          this.IsFlagged = value;
        }
      }
    }


    public bool IsFlaggedGray {
      get {
        return this.isFlaggedGray;
      }

      set {
        if (this.isFlaggedGray != value) {
          this.isFlaggedGray = value;
          this.RaisePropertyChanged("IsFlaggedGray");
          this.IsFlagged = value;
        }
      }
    }


    public bool ImageFavoriteVisible { get => this.imageFavoriteVisible; set { this.imageFavoriteVisible = value; RaisePropertyChanged(nameof(this.ImageFavoriteVisible)); } }


    public bool IsInHistory {
      get {
        return this.isInHistory;
      }

      set {
        this.isInHistory = value;
        this.IsInHistoryMiniView = value;
        this.RaisePropertyChanged("IsInHistory");
      }
    }


    /// <summary>
    /// Marks the item as in history when the level is at most the configured maximum. Once the map
    /// holds at least the configured number of items, it enlarges the font. The factors are 1.3 for
    /// levels 1–2, 1.25 for 3–4, 1.2 for 5–6, 1.15 for 7–8, 1.1 for 9–10 and 1.05 for 11–20. It
    /// then recomputes the container's history summary.
    /// </summary>
    public int HistoryLevel {
      get {
        return this.historyLevel;
      }

      set {
        this.historyLevel = value;
        // With null settings the maximum is 0, so no level of 1 or more counts as in history.
        this.IsInHistory = value <= this.maxLocalHistoryItems;

        var itemCount = 0;
        if (this.controller != null) {
          itemCount = this.controller.GetItemCount();
        }

        //// Gradually increasing font size with history level, but maximum 30%
        if (this.IsInHistory && this.tagCloudStyleHistory && (itemCount >= this.tagCloudMinItemCount)) {
          // The factor multiplies the base size and is truncated. With base 12, level 3 gives 15,
          // level 1 gives 15 (from 15.6), and level 11 gives 12 (from 12.6).
          double num;
          switch (value) {
            case 1:
              num = 1.3;
              break;

            case 2:
              num = 1.3;
              break;

            case 3:
              num = 1.25;
              break;

            case 4:
              num = 1.25;
              break;

            case 5:
              num = 1.2;
              break;

            case 6:
              num = 1.2;
              break;

            case 7:
              num = 1.15;
              break;

            case 8:
              num = 1.15;
              break;

            case 9:
              num = 1.1;
              break;

            case 10:
              num = 1.1;
              break;

            case 11:
              num = 1.05;
              break;

            case 12:
              num = 1.05;
              break;

            case 13:
              num = 1.05;
              break;

            case 14:
              num = 1.05;
              break;

            case 15:
              num = 1.05;
              break;

            case 16:
              num = 1.05;
              break;

            case 17:
              num = 1.05;
              break;

            case 18:
              num = 1.05;
              break;

            case 19:
              num = 1.05;
              break;

            case 20:
              num = 1.05;
              break;

            default:
              num = 1d;
              break;
          }

          this.FontSize = (int)(this.baseFontSize * num);
        }
        else {
          this.FontSize = this.baseFontSize;
        }

        //// Update root
        var container = this.RegionItem ?? this.ParentItem;
        // Takes the smallest level among the container's children. Class and region children
        // contribute their descendant summary, and other children their own level. For example,
        // levels 3 and 100 plus a region summary of 2 give 2.
        var lowestHistoryLevel = 100;
        if (container != null) {
          foreach (CodeMapItem child in container.Items) {
            if (child.IsClassType || child.IsRegion) {
              if (child.ChildInHistoryTopLevel < lowestHistoryLevel) {
                lowestHistoryLevel = child.ChildInHistoryTopLevel;
              }
            }
            else if (child.HistoryLevel < lowestHistoryLevel) {
              lowestHistoryLevel = child.HistoryLevel;
            }
          }

          // The summary setter stores values above 5 as 100, but the flag below uses the unclamped
          // minimum. A minimum of 7 therefore gives a stored summary of 100 while
          // HasChildInHistory is still true.
          container.ChildInHistoryTopLevel = lowestHistoryLevel;
          // Set only while some sibling is still in history.
          container.HasChildInHistory = lowestHistoryLevel != 100;
        }

        this.RaisePropertyChanged("HistoryLevel");
      }
    }


    public bool HasChildInHistory {
      get {
        return this.hasChildInHistory;
      }

      set {
        this.hasChildInHistory = value;

        //// Update root only
        if (this.ParentItem != null) {
          // Acts only when ParentItem is set. Setting true marks the region item or the parent,
          // and this repeats upward. The clearing scan reads ParentItem's children and treats any
          // child whose level is not 100, or any class or region child with a history descendant,
          // as still in history.
          if (this.hasChildInHistory) {
            if (this.RegionItem != null) {
              this.RegionItem.HasChildInHistory = true;
            }
            else if (this.ParentItem != null) {
              this.ParentItem.HasChildInHistory = true;
            }
          }
          else {
            var flag = true;
            foreach (CodeMapItem child in this.ParentItem.Items) {
              if ((child.IsClassType || child.IsRegion) && child.HasChildInHistory || child.HistoryLevel != 100) {
                flag = false;
                break;
              }
            }

            if (flag) {
              if (this.RegionItem != null) {
                this.RegionItem.HasChildInHistory = false;
              }
              else if (this.ParentItem != null) {
                this.ParentItem.HasChildInHistory = false;
              }
            }
          }
        }

        this.RaisePropertyChanged("HasChildInHistory");
      }
    }


    public int LastVisitedLine { get => this.lastVisitedLine; set => this.lastVisitedLine = value; }


    public int LastVisitedChar { get => this.lastVisitedChar; set => this.lastVisitedChar = value; }


    /// <summary>
    /// Values above 5 are stored as 100, so only the five most recent history levels reach
    /// ancestors. For example, setting 3 stores 3, and setting 8 stores 100. The container's
    /// minimum over its children is then recomputed, clamped the same way and assigned, which
    /// repeats up to the top.
    /// </summary>
    public int ChildInHistoryTopLevel {
      get {
        return this.childInHistoryTopLevel;
      }

      set {
        //// Do not propagate high values (which basically mean - no history)
        this.childInHistoryTopLevel = value > 5 ? 100 : value;

        //// Update root
        var container = this.RegionItem ?? this.ParentItem;
        if (container != null) {
          var num = 100;
          foreach (CodeMapItem child in container.Items) {
            if (child.IsClassType || child.IsRegion) {
              if (child.ChildInHistoryTopLevel < num) {
                num = child.ChildInHistoryTopLevel;
              }
            }
            else if (child.HistoryLevel < num) {
              num = child.HistoryLevel;
            }
          }

          //// Do not propagate high values (which basically mean - no history)
          if (num > 5) {
            num = 100;
          }

          container.ChildInHistoryTopLevel = num;
        }

        this.RaisePropertyChanged("ChildInHistoryTopLevel");
      }
    }


    public bool IsFullOpacity {
      get {
        // The "|" binds tighter than "?:", so only class types and workbench containers report the
        // stored value. Every other item always reports full opacity.
        return this.isClassType | this.isWorkbenchContainer ? this.isFullOpacity:true;
      }

      set {
        // Writes happen only when tracking is on, the item is a class type or workbench container,
        // and the value actually changes. IsClassType and IsWorkbenchContainer therefore assign
        // their field before calling this.
        if (this.trackActiveItem && (this.isClassType | this.isWorkbenchContainer) && (this.isFullOpacity != value)) {
          this.isFullOpacity = value;
          this.RaisePropertyChanged("IsFullOpacity");
        }
      }
    }


    public string ImageSource { get => this.imageSource; set { this.imageSource = value; RaisePropertyChanged(nameof(this.ImageSource)); } }

    public string ImageSourceScope { get => this.imageSourceScope; set { this.imageSourceScope = value; RaisePropertyChanged(nameof(this.ImageSourceScope)); } }


    public string ImageSourceInstancing { get => this.imageSourceInstancing; set { this.imageSourceInstancing = value; RaisePropertyChanged(nameof(this.ImageSourceInstancing)); } }


    public string ImageVisibility { get => this.imageVisibility; set { this.imageVisibility = value; RaisePropertyChanged(nameof(this.ImageVisibility)); } }


    public double ImgOpacity { get => this.imgOpacity; set { this.imgOpacity = value; RaisePropertyChanged(nameof(this.ImgOpacity)); } }


    public TrackingSpanPair NamedBookmark { get => this.namedBookmark; set => this.namedBookmark = value; }


    public bool IsNamedBookmark { get => this.isNamedBookmark; set { this.isNamedBookmark = value; RaisePropertyChanged(nameof(this.IsNamedBookmark)); } }


    public bool IsNamedBookmarksContainer { get => this.isNamedBookmarksContainer; set { this.isNamedBookmarksContainer = value; RaisePropertyChanged(nameof(this.IsNamedBookmarksContainer)); } }


    public CodeMapItem NamedBookmarksContainer { get => this.namedBookmarksContainer; set => this.namedBookmarksContainer = value; }


    public bool IsWorkbenchItem { get => this.isWorkbenchItem; set { this.isWorkbenchItem = value; RaisePropertyChanged(nameof(this.IsWorkbenchItem)); } }


    public bool IsWorkbenchContainer {
      get {
        return this.isWorkbenchContainer;
      }

      set {
        this.isWorkbenchContainer = value;
        this.RaisePropertyChanged("IsWorkbenchContainer");
        // Turning the flag on starts the container at its hover-based opacity.
        if (this.trackActiveItem & value) {
          this.IsFullOpacity = this.isLastHoveredWorkbenchContainer;
        }
      }
    }


    public bool IsWorkbenchItemIndicator { get => this.isWorkbenchItemIndicator; set { this.isWorkbenchItemIndicator = value; RaisePropertyChanged(nameof(this.IsWorkbenchItemIndicator)); } }


    /// <summary>
    /// Returns the containing path of CodeElement for definitions within source files,
    /// and ParentItem.CodeElement's qualified name for named bookmark forward references
    /// </summary>
    public string WorkbenchItemPath {
      // Computed once, on first read, unless it was set earlier. For an element whose name is
      // "Run" and whose qualified name is "Ns.Cls.Run", the result is "Ns.Cls". A name containing
      // dots uses only its last part. Without an element, the parent element's qualified name plus
      // " (named bookmark)" is used.
      get {
        if (this.workbenchItemPath.Length == 0) {
          var itemPath = string.Empty;
          try {
            if (this.CodeElement != null) {
              //// Strip off last part of name from item path for namespace (include type name for Workbench path)
              var fullName = this.CodeElement.GetName();
              var dotIndex = fullName.LastIndexOf('.');
              if (dotIndex >= 0) {
                fullName = fullName.Substring(dotIndex + 1);
              }

              itemPath = this.CodeElement.GetQualifiedName().Substring(0, this.CodeElement.GetQualifiedName().Length - fullName.Length - 1);
            }
            else if (this.ParentItem.CodeElement != null) {
              itemPath = this.ParentItem.CodeElement.GetQualifiedName() + " (named bookmark)";
            }
          }
          catch {
          }

          // On failure the empty result is stored, so the next read tries again.
          this.workbenchItemPath = itemPath;
        }

        return this.workbenchItemPath;
      }

      set => this.workbenchItemPath = value;
    }

    public string WorkbenchProjectFullName {
      get {
        if (this.workbenchProjectFullName.Length == 0) {
          //// Get from ProjectItem
          var projectSimpleName = string.Empty;
          try {
            // The containing project's full name comes from the source project item. Any failure
            // leaves the name empty, and the next read tries again.
            projectSimpleName = this.GetSourceProjectItem().ContainingProject.FullName;
          }
          catch {
          }

          this.workbenchProjectFullName = projectSimpleName;
        }

        return this.workbenchProjectFullName;
      }

      set => this.workbenchProjectFullName = value;
    }

    public string WorkbenchProjectItemFileName {
      get {
        if (this.workbenchProjectItemFileName.Length == 0) {
          var fileName = string.Empty;
          try {
            // Uses the first file name of the source project item. It is empty on failure and
            // retried on the next read.
            fileName = this.GetSourceProjectItem().FileNames[0];
          }
          catch {
          }

          this.workbenchProjectItemFileName = fileName;
        }

        return this.workbenchProjectItemFileName;
      }

      set => this.workbenchProjectItemFileName = value;
    }

    private EnvDTE.ProjectItem GetSourceProjectItem() {
      // Prefers the project item behind the element's context. Without an element, it uses the
      // parent's ProjectItem.
      return this.CodeElement == null ? this.ParentItem.ProjectItem : this.CodeElement.GetContext().GetProjectItem();
    }

    public void CopyWorkbenchFrom(CodeMapItem source) {
      // Reading the source's workbench properties may run their lazy getters on the source first.
      this.WorkbenchItemPath = source.WorkbenchItemPath;
      this.WorkbenchProjectFullName = source.WorkbenchProjectFullName;
      this.WorkbenchProjectItemFileName = source.WorkbenchProjectItemFileName;
      this.ImageSource = source.ImageSource;
      this.ImageVisibility = "Visible";
      this.AdditionalTitleInfo = source.AdditionalTitleInfo;
      this.AdditionalTitleInfo2 = source.AdditionalTitleInfo2;
      this.IsPublic = source.IsPublic;
      // The file name must be copied before this lookup, because the lookup searches by that name.
      this.ProjectItem = ProjectItemHelper.FindProjectItem(this.WorkbenchProjectItemFileName);
      // Copying the element means ResolveCodeElement returns it directly, with no search.
      this.CodeElement = source.CodeElement;
      this.IsWorkbenchItem = true;
    }

    public void ApplyWorkbenchData(WorkbenchDataItem data, Project project, int instancing) {
      this.WorkbenchItemPath = data.ItemPath;
      this.WorkbenchProjectFullName = project.FullName;
      this.WorkbenchProjectItemFileName = data.ProjectItemFileName;
      // The stored icon path keeps its folder and prefix, and its trailing icon name is swapped
      // for the one matching the given instancing.
      this.ImageSource = ReplaceInstancingIcon(data.ImageSource, instancing);
      this.ImageVisibility = "Visible";
      this.AdditionalTitleInfo = data.AdditionalTitleInfo;
      this.AdditionalTitleInfo2 = data.AdditionalTitleInfo2;
      this.IsPublic = data.IsPublic;
      // No element is assigned here, so ResolveCodeElement later has to find it by qualified name.
      this.ProjectItem = ProjectItemHelper.FindProjectItem(this.WorkbenchProjectItemFileName);
      this.IsWorkbenchItem = true;
    }

    /// <summary>
    /// Non-workbench items return their element as is. Workbench items resolve it lazily by looking
    /// for a node whose qualified name is "path.text" in the open view of their file, and
    /// cache the match. They return null when the file has no open view or nothing matches.
    /// </summary>
    public CodeModelElement ResolveCodeElement() {
      if (!this.IsWorkbenchItem) {
        return this.CodeElement;
      }

      if (this.CodeElement != null) {
        return this.CodeElement;
      }

      if (this.ProjectItem != null) {

        var view = TextViewHelpers.GetWpfTextViewForItem(this.ProjectItem);
        if (view != null) {
          var tracker = ViewCacheAccessor.GetViewCache(view);
          // The parser flag is set on the view's tracker before its nodes are listed.
          tracker.SetParserFlag(true);
          foreach (CodeModelElement element in tracker.GetAllNodes()) {
            // The first node whose qualified name equals path, a dot, then Text wins. For example,
            // path "Ns.Cls" and text "Run" match "Ns.Cls.Run".
            if (element.GetQualifiedName().Equals(string.Format("{0}.{1}", this.WorkbenchItemPath, this.Text))) {
              this.CodeElement = element;
              return element;
            }
          }
        }
      }

      return null;
    }


    /// <summary>
    /// Replace Workbench instancing image for source-scoped items
    /// </summary>
    /// <param name="path"></param>
    /// <param name="instancing"></param>
    private static string ReplaceInstancingIcon(string path, int instancing) {
      //// ... identify workbench icon type from path and substitute for instancing icon type
      var iconFileName = IconNames.GetIconFileName(instancing);

      // Replaces as many trailing characters of the path as the new icon name has. For example,
      // with a 12-character icon name, the last 12 characters of the path are swapped. A path
      // shorter than the name makes Substring throw.
      return path.Substring(0, path.Length - iconFileName.Length) + iconFileName;
    }

    public EnvDTE.ProjectItem OpenWorkbenchItem() {
      Project project = null;
      // Projects whose FullName throws are skipped, and the first exact full-name match is used.
      foreach (Project candidate in ProjectItemHelper.GetAllProjects()) {
        try {
          if (candidate.FullName == this.WorkbenchProjectFullName) {
            project = candidate;
            break;
          }
        }
        catch {
        }
      }

      if (project == null) {
        DebugLog.LogMessage("FindProjectItemAndOpenTextView, project is null, exiting");
        return null;
      }

      // Searches the whole project item tree for the stored file name. A miss is logged and
      // returns null.
      var projectItem = this.FindProjectItem(project.ProjectItems);
      if (projectItem == null) {
        DebugLog.LogMessage("FindProjectItemAndOpenTextView, projectItem is null, exiting");
        DebugLog.LogFormat("(looked for {0})", this.WorkbenchProjectItemFileName);
        return null;
      }

      // The same view-kind GUID is passed to both the open check and Open, so an item already open
      // in that view is not opened again.
      if (!projectItem.get_IsOpen("{7651A701-06E5-11D1-8EBD-00A0C90F26EA}")) {
        projectItem.Open("{7651A701-06E5-11D1-8EBD-00A0C90F26EA}");
      }

      return projectItem;
    }

    private ProjectItem FindProjectItem(ProjectItems projectItems) {
      // A depth-first search that checks each item before its children and returns the first
      // match. Names are compared case-insensitively using the current culture.
      foreach (EnvDTE.ProjectItem item in projectItems) {
        //// Native C++ projects don't seem to support the FileCount property correctly
        var pName = string.Empty;
        // If reading the first file name throws, the name stays empty and never matches, but the
        // children are still searched.
        try {
          pName = item.FileNames[0];
        }
        catch {
        }

        if (pName.Equals(this.WorkbenchProjectItemFileName, StringComparison.CurrentCultureIgnoreCase)) {
          return item;
        }

        //// Recursive call
        var children = item.ProjectItems;
        if (children != null && children.Count > 0) {
          var found = this.FindProjectItem(children);
          if (found != null) {
            return found;
          }
        }
      }

      return null;
    }


    public bool IsImplementedInterface { get => this.isImplementedInterface; set { this.isImplementedInterface = value; RaisePropertyChanged(nameof(this.IsImplementedInterface)); } }


    public CodeMapItem InterfaceItem { get => this.interfaceItem; set => this.interfaceItem = value; }


    public bool IsRegion {
      get {
        return this.isRegion;
      }

      set {
        this.isRegion = value;
        this.RaisePropertyChanged("IsRegion");

        //// Set secondary field for proper sorting
        if (value) {
          // Regions use kind "5" and scope "b" or "z". A later IsPublic or IsClassType write can
          // still replace the scope.
          this.SortKeyField_Kind = "5";
          this.SortKeyField_Scope = this.placeRegionsAtTop ? "b" : "z";
        }
      }
    }


    public TrackedSpanNode Region { get => this.region; set => this.region = value; }


    public CodeMapItem RegionItem { get => this.regionItem; set => this.regionItem = value; }


    public global::Microsoft.VisualStudio.Text.ITrackingSpan RegionExtent { get => this.regionExtent; set => this.regionExtent = value; }


    public DateTime HistoryTimeStamp {
      get {
        return this.historyTimeStamp;
      }

      set {
        this.historyTimeStamp = value;
      }
    }


    /// <summary>
    /// Gray is 0 and each following member is one higher, so EditorInherited_Dark is 6. Items start
    /// as Blue.
    /// </summary>
    internal enum ItemColor : int {
      Gray = 0,
      Red,
      Green,
      Blue,
      Dark,
      EditorInherited_Light,
      EditorInherited_Dark
    }
  }       // class
}        // namespace
