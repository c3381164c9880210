/*
 * Picks the foreground colour string for a bound emphasis flag, using the DisplayOptions passed as
 * the converter parameter to choose between the dark and light theme colours. The result is a
 * colour string, not a brush. Binding in the other direction is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace App.CodeMap
{
    [ValueConversion(typeof(int), typeof(string))]
    internal sealed class EmphasisColorConverter : IValueConverter
    {
        public EmphasisColorConverter()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isEmphasized = false;

            try
            {
                // The value is treated as a bool, whatever the attribute above declares. A
                // non-bool value makes the cast throw, the exception is swallowed, and the value
                // counts as not emphasized.
                isEmphasized = (bool)value;
            }
            catch
            {
            }

            var options = parameter as DisplayOptions;
            if (options != null)
            {
                if (options.IsDarkTheme)
                {
                    if (!isEmphasized)
                    {
                        // In the dark theme, plain items get a fixed colour. Emphasized items get
                        // the options colour, which is null until EmphasisDarkThemeForeColor is
                        // set.
                        return "#CCC7AA";
                    }

                    return options.EmphasisDarkThemeForeColor;
                }
                else
                {
                    if (!isEmphasized)
                    {
                        // Color.ToString gives "#AARRGGBB" text, which the binding target can
                        // parse like the hex literals used elsewhere in this method.
                        return SystemColors.ControlTextBrush.Color.ToString();
                    }

                    return options.EmphasisLightThemeForeColor;
                }
            }

            // Without a DisplayOptions parameter, emphasis is ignored and the system text colour
            // is always returned.
            return SystemColors.ControlTextBrush.Color.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
