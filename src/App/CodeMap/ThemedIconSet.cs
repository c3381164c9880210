/*
 * Supplies toolbar icon images for data binding that follow the current theme. Each image property
 * builds a new BitmapImage from a relative icon path, and the path depends on IsDark. Setting
 * IsDark raises property-changed notifications for the image properties, so bound controls fetch
 * the variant for the new theme.
 */
using System;
using System.Windows.Media.Imaging;

namespace App.CodeMap {
    internal sealed class ThemedIconSet : NotifyPropertyChangedBase {
        private bool _isDark;

        /// <summary>
        /// The setter raises notifications even when the value does not change. The getters keep no
        /// cache, so listeners re-read the properties and get newly built images.
        /// </summary>
        public bool IsDark {
            get { return _isDark; }
            set {
                _isDark = value;
                RaisePropertyChanged("ImageSourceGoToDef");
                RaisePropertyChanged("ImageSourceCut");
                RaisePropertyChanged("ImageSourceCopy");
                RaisePropertyChanged("ImageSourceCopy");
                RaisePropertyChanged("ImageSourceDelete");
                RaisePropertyChanged("ImageSourceRefresh");
                RaisePropertyChanged("ImageSourceExpandAll");
                RaisePropertyChanged("ImageSourceCollapseAll");
            }
        }

        public BitmapImage ImageSourceGoToDef {
            get { return GetImage("arrow-right"); }
        }

        public BitmapImage ImageSourceCut {
            get { return GetImage("cut"); }
        }

        public BitmapImage ImageSourceCopy {
            get { return GetImage("copy"); }
        }

        public BitmapImage ImageSourceDelete {
            get { return GetImage("delete"); }
        }

        public BitmapImage ImageSourceRefresh {
            get { return GetImage("refresh"); }
        }

        public BitmapImage ImageSourceExpandAll {
            get { return GetImage("expand_all"); }
        }

        public BitmapImage ImageSourceCollapseAll {
            get { return GetImage("collapse_all"); }
        }

        /// <summary>
        /// Picks the dark variant by inserting ~D before the extension. For example, "cut" gives
        /// img\cut~D.ico when dark and img\cut.ico otherwise.
        /// </summary>
        private BitmapImage GetImage(string name) {
            return new BitmapImage(new Uri("img\\" + name + (_isDark ? "~D" : "") + ".ico", UriKind.Relative));
        }
    }
}
