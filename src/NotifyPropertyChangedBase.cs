/*
 * Base for objects that tell bindings which property changed. RaisePropertyChanged does nothing
 * while no handler is subscribed.
 */
using System.ComponentModel;

internal abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
{
   public event PropertyChangedEventHandler PropertyChanged;

   protected void RaisePropertyChanged(string propertyName)
   {
      if (PropertyChanged != null)
      {
         PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
   }
}
