/*
 * A base text block that rebuilds its inlines from OriginalText and a list of matches, giving each
 * visible match its own styled Run. Highlight walks the matches in order, emits plain runs for the
 * gaps, a styled run for each match that is not filtered out, and a trailing run, and collects the
 * styled runs in MatchRuns. Colour brushes come from dependency properties, while the underline
 * base and clickability are plain fields set through Get and Set methods. Subclasses can adjust
 * each match run through OnMatchRunCreated before it is added.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace App.CodeMap
{
  internal abstract class HighlightedTextBlock : TextBlock
  {
    public static readonly DependencyProperty OriginalTextProperty = DependencyProperty.Register("OriginalText", typeof(string), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(string.Empty));
    /// <summary>
    /// Each block gets its own List in the constructor, which Highlight clears and fills.
    /// </summary>
    public static readonly DependencyProperty MatchRunsProperty = DependencyProperty.Register("MatchRuns", typeof(List<Run>), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(new List<Run>()));

    protected HighlightedTextBlock()
    {
      // The registered default is a single List shared by every instance, so without this call
      // Clear and Add in Highlight would act on that shared list.
      SetCurrentValue(MatchRunsProperty, new List<Run>());
    }

    public static readonly DependencyProperty BkgBrushMatchStandardProperty = DependencyProperty.Register("BkgBrushMatchStandard", typeof(SolidColorBrush), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Gray)));
    public static readonly DependencyProperty BkgBrushMatchVisitedProperty = DependencyProperty.Register("BkgBrushMatchVisited", typeof(SolidColorBrush), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.DarkGray)));
    public static readonly DependencyProperty BkgBrushMatchSelectedProperty = DependencyProperty.Register("BkgBrushMatchSelected", typeof(SolidColorBrush), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Blue)));
    public static readonly DependencyProperty FgBrushMatchStandardProperty = DependencyProperty.Register("FgBrushMatchStandard", typeof(SolidColorBrush), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
    public static readonly DependencyProperty FgBrushMatchSelectedProperty = DependencyProperty.Register("FgBrushMatchSelected", typeof(SolidColorBrush), typeof(HighlightedTextBlock), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White)));

    /// <summary>
    /// When true, match runs get NonClickableMatchName, no hand cursor, no italic style and no
    /// hover handlers.
    /// </summary>
    bool _IsTimeline;
    public bool GetNonClickable() { return this._IsTimeline; }
    public void SetNonClickable(bool value) { this._IsTimeline = value; }

    /// <summary>
    /// Applied to every gap and filtered-out run and used as the starting set for each match run's
    /// decorations.
    /// </summary>
    TextDecorationCollection _UnderlineDecoration;
    public TextDecorationCollection GetDecorations() { return this._UnderlineDecoration; }
    public void SetDecorations(TextDecorationCollection value) { this._UnderlineDecoration = value; }

    public string OriginalText
    {
      get { return (string)GetValue(OriginalTextProperty); }
      set { SetValue(OriginalTextProperty, value); }
    }

    public List<Run> MatchRuns
    {
      get { return (List<Run>)GetValue(MatchRunsProperty); }
      set { SetValue(MatchRunsProperty, value); }
    }

    public SolidColorBrush BkgBrushMatchStandard
    {
      get { return (SolidColorBrush)GetValue(BkgBrushMatchStandardProperty); }
      set { SetValue(BkgBrushMatchStandardProperty, value); }
    }

    public SolidColorBrush BkgBrushMatchVisited
    {
      get { return (SolidColorBrush)GetValue(BkgBrushMatchVisitedProperty); }
      set { SetValue(BkgBrushMatchVisitedProperty, value); }
    }

    public SolidColorBrush BkgBrushMatchSelected
    {
      get { return (SolidColorBrush)GetValue(BkgBrushMatchSelectedProperty); }
      set { SetValue(BkgBrushMatchSelectedProperty, value); }
    }

    public SolidColorBrush FgBrushMatchStandard
    {
      get { return (SolidColorBrush)GetValue(FgBrushMatchStandardProperty); }
      set { SetValue(FgBrushMatchStandardProperty, value); }
    }

    public SolidColorBrush FgBrushMatchSelected
    {
      get { return (SolidColorBrush)GetValue(FgBrushMatchSelectedProperty); }
      set { SetValue(FgBrushMatchSelectedProperty, value); }
    }

    /// <summary>
    /// Assigned to each match run's Name depending on GetNonClickable.
    /// </summary>
    public static string ClickableMatchName = "clickableInlineMatch";
    public static string NonClickableMatchName = "nonclickableInlineMatch";

    protected void Highlight<T_Match, T_ResultItem>(IList<T_Match> matches) where T_Match : FilterItem<T_Match, T_ResultItem> where T_ResultItem : SearchResultBase
    {
      // Nothing is rebuilt while the block is hidden, so the inlines keep their previous content.
      if (!this.IsVisible) {
        return;
      }

      if (matches == null || matches.Count == 0) {
        DebugLog.LogMessageAt(LogLevel.P, string.Format("Highlight: no matches, exiting, '{0}'", OriginalText));
        return;
      }

      if (OriginalText.Length == 0) {
        DebugLog.LogMessageAt(LogLevel.P, "Highlight: OriginalText is empty, exiting");
        return;
      }

      // unmatchedEndIndex is the end of the text already emitted; each gap runs from it to the
      // next match start.
      var unmatchedString = OriginalText;

      if (MatchRuns == null) {
        DebugLog.LogMessageAt(LogLevel.P, string.Format("Highlight: MatchRuns is null (OriginalText not empty!), exiting, '{0}'", OriginalText));
        return;
      }

      Inlines.Clear();
      MatchRuns.Clear();

      int unmatchedEndIndex = 0;

      for (int i = 0; i < matches.Count; ++i) {
        var match = matches[i];

        // GetIndex is treated as one-based: a value of 8 means the match starts at character 7.
        int matchStartIndex = match.GetIndex() - 1;

        if (i == 0) {
          // Counts leading spaces and tabs. For "\t  foo(bar)" with match "bar" at index 8, this
          // is 3: the first run is the tab-expanded "\t  " without decorations and the second is
          // "foo(" with them.
          int textOnLine1 = unmatchedString.Length - unmatchedString.TrimStart(new char[] { ' ', '\t' }).Length;

          // If the match starts inside the indentation, the whitespace run is cut at the match
          // start so the next substring length cannot go negative.
          if (textOnLine1 > matchStartIndex) {
            textOnLine1 = matchStartIndex;
          }

          Inlines.Add(new Run { Text = SpanExtensions.ExpandTabs(unmatchedString.Substring(unmatchedEndIndex, textOnLine1)) });

          Inlines.Add(new Run { Text = unmatchedString.Substring(unmatchedEndIndex + textOnLine1, matchStartIndex - unmatchedEndIndex - textOnLine1), TextDecorations = this.GetDecorations()});
        }
        else {
          // Matches must be in ascending, non-overlapping order; otherwise this length is negative
          // and Substring throws.
          Inlines.Add(new Run { Text = unmatchedString.Substring(unmatchedEndIndex, matchStartIndex - unmatchedEndIndex), TextDecorations = GetDecorations() });
        }

        // Only matches that are not filtered out, either as a group or individually, get a styled
        // run and an entry in MatchRuns; filtered ones become plain text but still advance the
        // position.
        if (!match.IsFilteredOut && !match.IsFilteredOutIndividually) {
          // A copy is made so that adding strikethrough does not change the shared base
          // collection.
          var matchDecorations = GetDecorations() == null ? new TextDecorationCollection() : new TextDecorationCollection(GetDecorations());
          if (match.GetIsVisible()) {
            matchDecorations.Add(System.Windows.TextDecorations.Strikethrough);
          }

          // Tag holds the match's position in matches so the hover handlers can look it up again,
          // and DataContext holds the match itself.
          var matchRun = new Run {
            Text = match.Text,

            Background = match.IsSelected ? BkgBrushMatchSelected : match.Background,
            Foreground = match.IsSelected ? FgBrushMatchSelected : FgBrushMatchStandard,

            Name = !GetNonClickable() ? ClickableMatchName : NonClickableMatchName,
            Cursor = !GetNonClickable() ? Cursors.Hand : null,
            Tag = i,
            TextDecorations = matchDecorations
          };
          matchRun.DataContext = match;

          if (!GetNonClickable()) {
            if (match.GetMatchesSearch()) {
              matchRun.FontStyle = FontStyles.Italic;
            }

            // Hover underlines only matches whose GetIsVisible is false and whose run has a
            // background; it replaces the run's decorations instead of adding to them.
            matchRun.MouseEnter += (sender, e) => {
              try {
                int matchIndex = (int)matchRun.Tag;
                if (matchIndex < matches.Count && !matches[matchIndex].GetIsVisible() && matchRun.Background != null) {
                  matchRun.TextDecorations = System.Windows.TextDecorations.Underline;
                }
              }
              catch (Exception ex) { DebugLog.LogException(ex); }
            };

            // Setting null on leave drops the base and strikethrough decorations as well as the
            // underline.
            matchRun.MouseLeave += (sender, e) => {
              try {
                int matchIndex = (int)matchRun.Tag;
                if (matchIndex < matches.Count && !matches[matchIndex].GetIsVisible() && matchRun.Background != null) {
                  matchRun.TextDecorations = null;
                }
              }
              catch (Exception ex) { DebugLog.LogObject(ex); }
            };
          }

          // Allow for custom properties on the match runs.
          OnMatchRunCreated<T_Match, T_ResultItem>(match, matchRun);

          // MatchRuns therefore holds only the styled runs, in match order, and its indexes may
          // differ from Tag when some matches were filtered out.
          Inlines.Add(matchRun);
          MatchRuns.Add(matchRun);
        }
        else {
          // If the match is filtered out, add it as normal text.
          Inlines.Add(new Run { Text = match.Text, TextDecorations = GetDecorations() });
        }

        // In the example, "bar" starts at 7 with length 3, so the next gap starts at 10 and the
        // trailing run is ")".
        unmatchedEndIndex = matchStartIndex + match.Text.Length;
      }

      // Trailing text.
      if (unmatchedEndIndex < unmatchedString.Length) {
        // Emitted only when text remains after the last match.
        Inlines.Add(new Run { Text = unmatchedString.Substring(unmatchedEndIndex), TextDecorations = GetDecorations() });
      }
    }

    /// <summary>
    /// Called for each styled run after its own handlers are set and before it is added to Inlines
    /// and MatchRuns.
    /// </summary>
    protected virtual void OnMatchRunCreated<T_Match, T_ResultItem>(T_Match match, Run matchRun) where T_Match : FilterItem<T_Match, T_ResultItem> where T_ResultItem : SearchResultBase
    {
      // Override this to customize the match runs.
    }
  }
}
