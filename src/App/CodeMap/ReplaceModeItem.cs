/*
 * A search result group of SearchResultItem2 entries with an IsReplaceMode flag; each set raises a
 * change notification so bound views can switch mode.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.CodeMap
{
   internal sealed class ReplaceModeItem : SearchResultGroup<SearchResultItem2>
   {
      private bool _mode;

      public ReplaceModeItem(EnvDTE.ProjectItem pi, string dir) : base(pi, dir)
      {
      }

      public bool IsReplaceMode
      {
         get
         {
            return _mode;
         }
         set
         {
            _mode = value;
            RaisePropertyChanged("IsReplaceMode");
         }
      }
   }
}
