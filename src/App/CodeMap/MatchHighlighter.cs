/*
 * A highlighted text block that marks the items in its Matches list. Highlighting runs once when
 * the control is initialized, and again each time CallHighlightNow changes. A caller re-highlights
 * by writing a new number to CallHighlightNow, because Matches itself has no change callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace App.CodeMap
{
   internal sealed class MatchHighlighter : HighlightedTextBlock
   {
      public MatchHighlighter()
      {
      }

      // Using a DependencyProperty as the backing store for Matches.  This enables animation, styling, binding, etc...
      public static readonly DependencyProperty MatchesProperty =
          DependencyProperty.Register(
              "Matches",
              typeof(IList<ResultTreeItem>),
              typeof(MatchHighlighter),
              new FrameworkPropertyMetadata((PropertyChangedCallback)null));

      // Using a DependencyProperty as the backing store for CallHighlightNow.  This enables animation, styling, binding, etc...
      public static readonly DependencyProperty CallHighlightNowProperty =
          DependencyProperty.Register(
              "CallHighlightNow",
              typeof(long),
              typeof(MatchHighlighter),
              new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback((d, e) => ((MatchHighlighter)d).CallHighlightNow_Changed())));

      public IList<ResultTreeItem> Matches
      {
         set
         {
            SetValue(MatchesProperty, value); 
         }
         get
         {
            return (IList<ResultTreeItem>)GetValue(MatchesProperty);
         }
      }

      /// <summary>
      /// Serves only as a trigger: the highlighter never reads this value. Writing the same value
      /// again raises no change, so each request needs a different number.
      /// </summary>
      public long CallHighlightNow
      {
         set
         {
            SetValue(CallHighlightNowProperty, value);
         }
         get
         {
            return (long)GetValue(CallHighlightNowProperty);
         }
      }

      private void CallHighlightNow_Changed()
      {
         DoHighlight();
      }

      private void DoHighlight()
      {
         // Hands the current Matches list, which may still be unset, to the shared Highlight
         // helper, typed with the match item and the line item types.
         this.Highlight<ResultTreeItem, SearchResultItem>(Matches);
      }

      protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
      {
         base.OnMouseLeftButtonDown(e);
      }

      protected override void OnInitialized(EventArgs e)
      {
         DoHighlight();
         base.OnInitialized(e);
      }
   }
}
