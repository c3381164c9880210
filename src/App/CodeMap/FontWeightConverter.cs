/*
 * Turns a bound emphasis flag into a font-weight name for a one-way binding. DisplayOptions,
 * passed as the converter parameter, decides the weight of plain items.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace App.CodeMap
{
    [ValueConversion(typeof(int), typeof(string))]
    internal sealed class FontWeightConverter : IValueConverter
    {
        public FontWeightConverter()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isEmphasized = false;

            try
            {
                // Any value that is not a bool counts as not emphasized, because the failed cast
                // is swallowed.
                isEmphasized = (bool)value;
            }
            catch
            {
            }

            var options = parameter as DisplayOptions;
            if (options != null)
            {
                // With options present, emphasized items are "Bold". Plain items are "Medium" when
                // ItemStandardFontSemiBold is set and "Normal" otherwise.
                if (!isEmphasized)
                {
                    if (!options.ItemStandardFontSemiBold)
                    {
                        return "Normal";
                    }

                    return "Medium";
                }

                return "Bold";
            }

            // Without options, the choice falls back to two weights: "Normal" or "Bold".
            if (!isEmphasized)
            {
                return "Normal";
            }

            return "Bold";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
