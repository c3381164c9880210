/*
 * A text box that carries one extra flag, IsTextFilterEntered, kept as a dependency property whose
 * changes trigger a re-render, and that also reports every set through INotifyPropertyChanged. The
 * setter stores the value and then raises PropertyChanged by name; an exception from either step
 * is written to the debug log and does not propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace App.CodeMap
{
  internal sealed class FilterTextBox : TextBox, INotifyPropertyChanged
  {
    #region DPs and other members.

    /// <summary>
    /// Delegate list built by the custom add and remove accessors; it is null while no handler is
    /// subscribed.
    /// </summary>
    private PropertyChangedEventHandler _PropertyChanged;

    public event PropertyChangedEventHandler PropertyChanged
    {
      add { this._PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._PropertyChanged, value); }
      remove { this._PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._PropertyChanged, value); }
    }

    protected void RaisePropertyChanged(string propertyName)
    {
      if (this._PropertyChanged != null)
        this._PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public static readonly DependencyProperty IsTextFilterEnteredProperty = DependencyProperty.Register("IsTextFilterEntered", typeof(bool), typeof(FilterTextBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

    #endregion

    #region Properties

    public bool IsTextFilterEntered
    { // Backing fields in C#? :(
      get { return (bool)GetValue(IsTextFilterEnteredProperty); }
      set
      {
        try {
          SetValue(IsTextFilterEnteredProperty, value);
          RaisePropertyChanged("IsTextFilterEntered");
        } catch (Exception ex) { DebugLog.LogException(ex); }
      }
    }

    #endregion
  }
}
