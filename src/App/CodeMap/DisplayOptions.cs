/*
 * Holds the display settings that the code-map views and converters read: font face, font size,
 * theme flag, emphasis colours, sort case and font weights. Only FontFace and FontSize raise
 * change notifications, under "FontFamily" and "FontSize". The other properties are plain storage,
 * so a change shows only when a binding or converter reads them again.
 */
using System;
using System.Windows.Media;

namespace App.CodeMap
{
    internal sealed class DisplayOptions : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Stays 0 until the FontSize setter runs. The field initializer for fontSize does not
        /// compute it, so FontSizeSmall returns "0" until FontSize is assigned.
        /// </summary>
        private int smallFontSize;
        private string fontFace = "Segoe UI";
        private FontFamily fontFamily = new FontFamily("Segoe UI");
        private bool isDarkTheme;
        private string emphasisLightThemeForeColor;
        private string emphasisDarkThemeForeColor;
        private string fontSize = "11";
        private bool sortingIgnoreCase;
        private bool itemStandardFontSemiBold;
        private string regionsFontWeight;

        public DisplayOptions()
        {
        }

        public string FontFace
        {
            get
            {
                return fontFace;
            }

            set
            {
                // FontFamily is rebuilt from the new face and announced as "FontFamily". No
                // "FontFace" notification is raised, so views should bind to FontFamily.
                fontFace = value;
                fontFamily = new FontFamily(fontFace);
                RaisePropertyChanged("FontFamily");
            }
        }

        public FontFamily FontFamily
        {
            get
            {
                return fontFamily;
            }
        }

        public string FontSize
        {
            get
            {
                return fontSize;
            }

            set
            {
                // The string is stored before it is parsed. If Convert.ToInt32 throws on
                // non-numeric text, FontSize keeps the new string, smallFontSize keeps its old
                // value, and no notification is raised.
                fontSize = value;
                // The small size is 10/11 of the main size, rounded. For "11": 11 × 0.909 = 10.0,
                // giving 10. For "14": 12.73, giving 13.
                smallFontSize = (int)Math.Round(Convert.ToInt32(fontSize) * 0.9090909090909091);
                RaisePropertyChanged("FontSize");
            }
        }

        /// <summary>
        /// Has no notification of its own. Bindings to it refresh only when they re-read the value,
        /// for example after the "FontSize" notification.
        /// </summary>
        public string FontSizeSmall
        {
            get
            {
                return smallFontSize.ToString();
            }
        }

        public bool IsDarkTheme
        {
            get
            {
                return isDarkTheme;
            }

            set
            {
                isDarkTheme = value;
            }
        }

        public string EmphasisLightThemeForeColor
        {
            get
            {
                return emphasisLightThemeForeColor;
            }

            set
            {
                emphasisLightThemeForeColor = value;
            }
        }

        public string EmphasisDarkThemeForeColor
        {
            get
            {
                return emphasisDarkThemeForeColor;
            }

            set
            {
                emphasisDarkThemeForeColor = value;
            }
        }

        public bool SortingIgnoreCase
        {
            get
            {
                return sortingIgnoreCase;
            }

            set
            {
                sortingIgnoreCase = value;
            }
        }

        public bool ItemStandardFontSemiBold
        {
            get
            {
                return itemStandardFontSemiBold;
            }

            set
            {
                itemStandardFontSemiBold = value;
            }
        }

        public string RegionsFontWeight
        {
            get
            {
                return regionsFontWeight;
            }

            set
            {
                regionsFontWeight = value;
            }
        }
    }
}
