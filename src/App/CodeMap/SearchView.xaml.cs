/*
 * Extends a highlighted text block to paint search matches taken from the Matches list. Its Tag
 * string chooses how each match Run is built. "F" adds a right-click context menu, "R0" shows
 * struck-through runs, and "R1" shows each match's label. Highlighting runs once on initialization
 * and again whenever CallHighlightNow changes, using the current Matches list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace App.CodeMap {

    internal sealed class MatchHighlightControl : HighlightedTextBlock {
        #region DependencyProperty Matches

        /// <summary>
        /// The right-click handler reads this list by index, and each Run's Tag holds that index.
        /// The default is null.
        /// </summary>
        public static readonly DependencyProperty MatchesProperty = DependencyProperty.Register(
            "Matches",
            typeof(IList<TreeNodeItem>),
            typeof(MatchHighlightControl),
            new FrameworkPropertyMetadata(null));

        public IList<TreeNodeItem> Matches {
            get {return(IList<TreeNodeItem>)GetValue(MatchesProperty);}
            set {SetValue(MatchesProperty, value);}
        }
        #endregion

        #region DependencyProperty CallHighlightNow

        /// <summary>
        /// Any change to this number repaints the control's match runs, so callers bump it to force
        /// a refresh.
        /// </summary>
        public static readonly DependencyProperty CallHighlightNowProperty = DependencyProperty.Register(
            "CallHighlightNow",
            typeof (long),
            typeof(MatchHighlightControl),
            new FrameworkPropertyMetadata(
                0L,
                FrameworkPropertyMetadataOptions.AffectsRender,
                (d, e) => ((MatchHighlightControl)d).Highlight<TreeNodeItem, SearchResultItem2>(((MatchHighlightControl)d).Matches)
            )
        );

        public long CallHighlightNow {
            get {return(long)GetValue(CallHighlightNowProperty);}
            set {SetValue(CallHighlightNowProperty, value);}
        }
        #endregion

        #region DependencyProperty MatchColorServer
        public static readonly DependencyProperty MatchColorServerProperty=DependencyProperty.Register(
            "MatchColorServer",
            typeof(HighlightPalette),
            typeof(MatchHighlightControl),
            new FrameworkPropertyMetadata(null));

        public HighlightPalette MatchColorServer {
            get {return(HighlightPalette)GetValue(MatchColorServerProperty);}
            set {SetValue(MatchColorServerProperty, value);}
        }
        #endregion

        #region DependencyProperty IsReplaceMode
        /// <summary>
        /// Defaults to false; this class only stores the value.
        /// </summary>
        public static readonly DependencyProperty IsReplaceModeProperty=DependencyProperty.Register(
            "IsReplaceMode",
            typeof(bool),
            typeof(MatchHighlightControl),
            new FrameworkPropertyMetadata(false));

        public bool IsReplaceMode {
            get { return(bool)GetValue(IsReplaceModeProperty); }
            set { SetValue(IsReplaceModeProperty, value); }
        }
        #endregion

        /// <summary>
        /// When Tag is null or not a string, the method returns before calling the base hook.
        /// Unknown string tags skip the custom cases but still reach the base.
        /// </summary>
        protected override void OnMatchRunCreated<T_Match, T_ResultItem>(T_Match item, Run uiElement) {
            string tag = this.Tag as string;
            if(tag==null) {
                return;
            }
            // "F" mode attaches a right-click handler to each match Run.
            if(tag.Equals("F")) {
                uiElement.MouseRightButtonUp+=delegate(object sender, MouseButtonEventArgs e) {
                    try {
                        // The handler acts only when three things hold: the index from the Run's
                        // Tag is within Matches, that match is not visible, and the Run has a
                        // background.
                        int index=(int)uiElement.Tag;
                        if(index<Matches.Count && !Matches[index].GetIsVisible() && uiElement.Background!=null) {
                            e.Handled=true;
                            // The original background is saved here. The Run is then painted with
                            // the selected brushes while the menu is open.
                            var old=uiElement.Background;
                            uiElement.Background=BkgBrushMatchSelected;
                            uiElement.Foreground=FgBrushMatchSelected;
                            // The Run and its match are stored on the helper just before the menu
                            // opens, then cleared just after it.
                            PackageServices.GetPackage().GetSuperFind().GetHelper().SetRun(uiElement);
                            PackageServices.GetPackage().GetSuperFind().GetHelper().SetFirstValue(Matches[(int) uiElement.Tag]);
                            // The click position inside the Run is converted to screen coordinates
                            // for the menu.
                            var p=PointToScreen(e.GetPosition(uiElement));
                            var command=new System.ComponentModel.Design.CommandID(ViewGuids.FirstGuid, 12848);
                            ((System.ComponentModel.Design.MenuCommandService)PackageServices.GetCommandService()).ShowContextMenu(command, (int)p.X, (int)p.Y);
                            PackageServices.GetPackage().GetSuperFind().GetHelper().SetRun(null);
                            PackageServices.GetPackage().GetSuperFind().GetHelper().SetFirstValue(null);
                            // The saved background is restored only when the Run still has one.
                            // The foreground is reset to the standard brush, not to its earlier
                            // value.
                            if(uiElement.Background!=null) {
                                uiElement.Background=old;
                            }
                            uiElement.Foreground=FgBrushMatchStandard;
                        }
                    } catch(Exception exc) {
                        // Failures are logged, so a broken menu does not escape the mouse event.
                        DebugLog.LogException(exc);
                    }
                };
            }
            else if(tag.Equals("R0")) {
                // "R0" strikes the run through and takes the match item's own background.
                uiElement.TextDecorations=new TextDecorationCollection(System.Windows.TextDecorations.Strikethrough);
                uiElement.Background=item.Background;
            }
            else if(tag.Equals("R1")) {
                // "R1" replaces the run text with the item's label. A selected item gets the
                // selected background; otherwise the run uses the item's background. A null item
                // leaves the run unchanged.
                if(item!=null) {
                    uiElement.Text=((object)item as TreeNodeItem).Label();

                    uiElement.Background=item.IsSelected ? BkgBrushMatchSelected : item.Background;
                }
            }
            base.OnMatchRunCreated<T_Match, T_ResultItem>(item, uiElement);
        }

        private void UpdateTitlebar() {
            // Only "R0" runs are made non-clickable. Matches are then highlighted once, from
            // whatever list is set at this point.
            SetNonClickable(this.Tag is string && (this.Tag as string).Equals("R0"));
            this.Highlight<TreeNodeItem, SearchResultItem2>(Matches);
        }
        /// <summary>
        /// Only forwards to the base; it adds no behaviour.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnInitialized(EventArgs e) {
            // Runs before the base raises Initialized, so Tag and Matches set in markup are
            // already applied.
            UpdateTitlebar();
            base.OnInitialized(e);
        }
    }
}
