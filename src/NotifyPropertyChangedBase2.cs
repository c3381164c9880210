using System.ComponentModel;

/// <summary>
/// Base class raising property change notifications
/// </summary>
internal abstract class NotifyPropertyChangedBase2 : INotifyPropertyChanged
{
  /// <summary>
  /// Initializes a new instance of the NotifyPropertyChangedBase2 class.
  /// </summary>
  protected NotifyPropertyChangedBase2()
  {
  }

  /// <summary>
  /// Occurs when a property value changes.
  /// </summary>
  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// Raises the PropertyChanged event.
  /// </summary>
  /// <param name="propertyName">Name of the property.</param>
  protected void OnPropertyChanged(string propertyName)
  {
    // Raises nothing when there are no handlers.
    if (this.PropertyChanged != null)
    {
      this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
