/*
 * Maps a node's nesting depth to an opacity for a one-way WPF binding, so deeper items look
 * fainter. ConvertBack returns null, so nothing is ever written back to the source.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace App.CodeMap
{
    [ValueConversion(typeof(int), typeof(double))]
    internal sealed class DepthOpacityConverter : IValueConverter
    {
        public DepthOpacityConverter()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts at -1 so that any value that is not a boxed int falls through to the default
            // case. A null or a string, for example, makes the cast throw, the exception is
            // swallowed, and the result is 0.0.
            var depth = -1;

            try
            {
                depth = (int)value;
            }
            catch
            {
            }

            // Depths are grouped into bands: 1 gives 1.0, 2 to 3 give 0.9, 4 to 6 give 0.7, 7 to
            // 10 give 0.6, and 11 to 20 give 0.5. A depth of 5 yields 0.7. Zero, negative values
            // and depths of 21 or more yield 0.0, which makes the item invisible.
            switch (depth)
            {
                case 1:
                    return 1.0;

                case 2:
                case 3:
                    return 0.9;

                case 4:
                case 5:
                case 6:
                    return 0.7;

                case 7:
                case 8:
                case 9:
                case 10:
                    return 0.6;

                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                    return 0.5;

                default:
                    return 0.0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
