using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace App.CodeMap
{
   //
   // This converter is required because I wanted to use the "CustomSort" property of the ListCollectionView
   // and could not figure out (in this case) how to do it in a single Binding in the XAML.
   //
   // This is the next best option I'm aware of.
   //
   [ValueConversion(typeof(System.Collections.IList), typeof(System.Collections.IEnumerable))]
   internal sealed class SortingConverter : IValueConverter
   {
      /// <summary>
      /// One comparer instance is shared, so each Convert call resets its ordinal flag before
      /// building the view.
      /// </summary>
      private readonly SortKeyComparer _propertySortComparer = new SortKeyComparer();

      /// <summary>
      /// Wraps the list in a ListCollectionView with a custom sort; a non-list value, or any
      /// failure, passes through unchanged.
      /// </summary>
      public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         try
         {
            System.Collections.IList list = value as System.Collections.IList;
            if (list == null)
               return value;

            DisplayOptions options = parameter as DisplayOptions;
            // Ordinal comparison unless options are given and ask to ignore case; a missing
            // parameter therefore means case-sensitive sorting.
            _propertySortComparer.SetOrdinal(options == null || !options.SortingIgnoreCase);
            var lcv = new ListCollectionView(list);
            lcv.CustomSort = _propertySortComparer;
            return lcv;
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
            return value;
         }
      }

      /// <summary>
      /// Returns the value unchanged because the sorted view is display-only.
      /// </summary>
      public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         return value;
      }
   }
}
