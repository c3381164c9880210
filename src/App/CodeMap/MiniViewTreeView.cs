/*
 * A tree view that keeps seven boolean view-state flags in plain fields and raises PropertyChanged
 * with the property's name after every set, even when the value has not changed. Because these are
 * ordinary properties rather than dependency properties, change notification through this event is
 * the only way bindings learn of new values.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace App.CodeMap
{
  internal sealed class MiniViewTreeView : TreeView, INotifyPropertyChanged
  {
    #region DPs and other members.

    public event PropertyChangedEventHandler PropertyChanged
      ;
    protected void RaisePropertyChanged(string propertyName)
    {
      // The event stays null while no handler is subscribed, so the check prevents a null call.
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Properties

    bool _UseAnimations;
    bool _IsFiltering;
    bool _IsPopupVisible;
    bool _IsMiniView;
    bool _IsUserDefinedMiniView;
    bool _IsHistoryMiniView;
    bool _IsLabeledMiniView;

    public bool UseAnimations
    { // Backing fields in C#? :(
      get { return this._UseAnimations; }
      set { this._UseAnimations = value; RaisePropertyChanged("UseAnimations"); }
    }
    public bool IsFiltering
    {
      get { return this._IsFiltering; }
      set { this._IsFiltering = value; RaisePropertyChanged("IsFiltering"); }
    }
    public bool IsPopupVisible
    {
      get { return this._IsPopupVisible; }
      set { this._IsPopupVisible = value; RaisePropertyChanged("IsPopupVisible"); }
    }
    public bool IsMiniView
    {
      get { return this._IsMiniView; }
      set { this._IsMiniView = value; RaisePropertyChanged("IsMiniView"); }
    }
    public bool IsUserDefinedMiniView
    {
      get { return this._IsUserDefinedMiniView; }
      set { this._IsUserDefinedMiniView = value; RaisePropertyChanged("IsUserDefinedMiniView"); }
    }
    public bool IsHistoryMiniView
    {
      get { return this._IsHistoryMiniView; }
      set { this._IsHistoryMiniView = value; RaisePropertyChanged("IsHistoryMiniView"); }
    }
    public bool IsLabeledMiniView
    {
      get { return this._IsLabeledMiniView; }
      set { this._IsLabeledMiniView = value; RaisePropertyChanged("IsLabeledMiniView"); }
    }

    #endregion
  }
}
