/*
 * Extends the WPF TreeView with an IsPopupVisible flag that is a plain CLR property, not a
 * dependency property. Setting it raises INotifyPropertyChanged, so bindings can react when it
 * changes.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;

namespace App.CodeMap {
    ///<summary>
    ///Custom implementation of TreeView class
    ///</summary>
    internal sealed class NotifyingTreeView : System.Windows.Controls.TreeView, INotifyPropertyChanged {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        /// <summary>
        /// Raises only when there is at least one subscriber.
        /// </summary>
        protected void RaisePropertyChanged(String propertyName) {
            if(PropertyChanged!=null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #region IsPopupVisible Property
        bool isPopupVisible;
        public bool IsPopupVisible {
            get { return isPopupVisible; }
            // The event is raised on every set, even when the value does not change.
            set {
                isPopupVisible=value;
                RaisePropertyChanged("IsPopupVisible");
            }
        }
        #endregion
    }
}
