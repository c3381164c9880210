/*
 * Shared state for items in a results tree: display settings plus selection, expansion and filter
 * flags. Most setters store the value and raise PropertyChanged under the property's own name so
 * WPF bindings refresh. EditorColorMarkersAdded and MatchLocationsGenerated raise nothing and
 * serve as plain bookkeeping flags.
 */
using System.Windows.Media;

/// <summary>
/// Base of an item shown in the results tree.
/// </summary>
internal abstract class ResultItemBase : NotifyPropertyChangedBase {
   private bool _EditorColorMarkersAdded;
   private bool _matchLocationsGenerated;
   private bool _hasChildren;
   /// <summary>
   /// Defaults are Consolas at size 12 until a setter changes them.
   /// </summary>
   private string _fontFamily = "Consolas";
   private int _fontSize = 12;
   /// <summary>
   /// The field initializer runs per instance, so each item gets its own brush object.
   /// </summary>
   private SolidColorBrush _backgroundColor = new SolidColorBrush(Color.FromArgb(255, 0xF5, 0xF5, 0xF5));
   private bool _isSelected;
   private bool _isCollapsible;
   private bool _isExpanded;
   private bool _isFilteredOut;
   private bool _isFilteredOutIndividually;
   protected ResultItemBase() {
   }
   public bool EditorColorMarkersAdded {
      get { return this._EditorColorMarkersAdded; }
      set { this._EditorColorMarkersAdded = value; }
   }
   public bool MatchLocationsGenerated {
      get { return this._matchLocationsGenerated; }
      set { this._matchLocationsGenerated = value; }
   }
   public bool HasChildren {
      get { return this._hasChildren; }
      // The string passed to RaisePropertyChanged must match the property name exactly, or bound
      // views miss the change.
      set { this._hasChildren = value; this.RaisePropertyChanged("HasChildren"); }
   }
   public string FontFamily {
      get { return this._fontFamily; }
      set { this._fontFamily = value; this.RaisePropertyChanged("FontFamily"); }
   }
   public int FontSize {
      get { return this._fontSize; }
      set { this._fontSize = value; this.RaisePropertyChanged("FontSize"); }
   }
   public SolidColorBrush BackgroundColor {
      get { return this._backgroundColor; }
      set { this._backgroundColor = value; this.RaisePropertyChanged("BackgroundColor"); }
   }
   public bool IsSelected {
      get { return this._isSelected; }
      set { this._isSelected = value; this.RaisePropertyChanged("IsSelected"); }
   }
   public bool IsCollapsible {
      get { return this._isCollapsible; }
      set { this._isCollapsible = value; this.RaisePropertyChanged("IsCollapsible"); }
   }
   public bool IsExpanded {
      get { return this._isExpanded; }
      set { this._isExpanded = value; this.RaisePropertyChanged("IsExpanded"); }
   }
   public bool IsFilteredOut {
      get { return this._isFilteredOut; }
      set { this._isFilteredOut = value; this.RaisePropertyChanged("IsFilteredOut"); }
   }
   public bool IsFilteredOutIndividually {
      get { return this._isFilteredOutIndividually; }
      set { this._isFilteredOutIndividually = value; this.RaisePropertyChanged("IsFilteredOutIndividually"); }
   }
}
