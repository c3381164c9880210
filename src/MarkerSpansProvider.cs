/*
 * Keeps colored marker spans for one text view in six lists indexed by marker color, mirrors them
 * into the view's scroll map, and raises LocationsChanged for ranges whose markup changed. Every
 * add first removes all markers in any color that overlap the new span, so a region holds at most
 * one marker. The selection, or a one-character span at the caret, picks the region.
 * GetSelectionOrCaretSpan clears the markers there and returns their combined extent, and
 * AddCaretSpan re-adds that extent under a new color.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Editor;
using System;
using SyvoRix.CodeSMART.Features.ScrollMap.UI;

internal sealed class MarkerSpansProvider {
   #region Data
   private ITextView _textView;
   private ITextSearchService _TextSearchService;
   /// <summary>
   /// Indexed by (int)MarkerKind, so color values must stay below GetSpanListCount.
   /// </summary>
   private List<SnapshotSpan> [] _colorMarkerSpanLists;
   private MarkerScrollMapMargin _scrollMap;
   #endregion

   public MarkerSpansProvider(ITextView textView, ITextSearchService TextSearchService) {
      try {
         // With a null view the constructor returns before the lists are created.
         if (textView == null) {
            return;
         }
         this.SetTextView(textView);
         this.SetTextSearchService(TextSearchService);
         // The scroll map may be null; each use below checks for it.
         this._scrollMap = ScrollMapAccess.GetScrollMap(textView);
         this.SetSpanLists(new List<SnapshotSpan>[this.GetSpanListCount()]);
         for (int i = 0; i < this.GetSpanListCount(); i++) {
             this.GetSpanLists()[i] = new List<SnapshotSpan>();
         }
      } catch (Exception ex) {
          DebugLog.LogException(ex);
      }
   }
   public ITextView GetTextView() {
      return this._textView;
   }
   public void SetTextView(ITextView value) {
      this._textView = value;
   }
   public ITextSearchService GetTextSearchService() {
      return this._TextSearchService;
   }
   public void SetTextSearchService(ITextSearchService value) {
      this._TextSearchService = value;
   }
   public List<SnapshotSpan> [] GetSpanLists() {
      return this._colorMarkerSpanLists;
   }
   private void SetSpanLists(List<SnapshotSpan> [] value) {
      this._colorMarkerSpanLists = value;
   }
   /**
    * Returns the number of marker span lists, which is 6.
    * **/
   public int GetSpanListCount() {
      return 6;
   }
   /// <summary>
   /// Raised once per changed range so listeners can repaint it; AddSpan raises it twice.
   /// </summary>
   private event EventHandler<SnapshotSpanEventArgs> LocationsChanged;

   public void AddSpansChangedHandler(EventHandler<SnapshotSpanEventArgs> handler) {
      this.LocationsChanged += handler;
   }
   public void RemoveSpansChangedHandler(EventHandler<SnapshotSpanEventArgs> handler) {
      this.LocationsChanged -= handler;
   }

   #region Methods
   /// <summary>
   /// Removes every marker span that overlaps the input span from the lists and the scroll map,
   /// and returns the span covering all removed spans, translated to the input's snapshot.
   /// </summary>
   private SnapshotSpan _findSpanCollectionOfSpan(SnapshotSpan input) {
      // iMin and iMax build the union of the removed spans in the input's snapshot; both sentinels
      // stay untouched when nothing overlaps.
      int iMin = int.MaxValue;
      int iMax = int.MinValue;
      ITextSnapshot currentSnapshot = input.Snapshot;
      for (int i = 0; i < this.GetSpanListCount(); i++) {
          var removeList = new List<SnapshotSpan>();
          foreach (var locMarker in this.GetSpanLists()[i]) {
            // Stored spans may belong to an older snapshot, so they are translated before the
            // overlap test; EdgeInclusive lets them grow with text typed at their edges.
            var markerTranslated = locMarker.TranslateTo(currentSnapshot, SpanTrackingMode.EdgeInclusive);
            if (input.OverlapsWith(markerTranslated)) {
               if (iMin > markerTranslated.Start.Position) {
                  iMin = markerTranslated.Start.Position;
               }
               if (iMax < markerTranslated.End.Position) {
                  iMax = markerTranslated.End.Position;
               }
               // The stored span is removed as stored; after an edit its translation is a
               // different value.
               removeList.Add(locMarker);
            }
         }
         // Removal waits until after the scan because a List cannot be changed while it is being
         // enumerated.
         if (removeList.Count > 0) {
            for (int j = 0; j < removeList.Count; j++) {
               this.GetSpanLists()[i].Remove(removeList[j]);

               if (this._scrollMap != null) {
                  this._scrollMap.RemoveSpans(removeList[j], ScrollMapKind.CodeHighlight);
               }
            }
         }
      }
      // Example: markers 10 to 20 and 30 to 40 overlapping input 15 to 35 give Span(10, 30); with
      // no overlap the result is an empty span at the input's start.
      return new SnapshotSpan(currentSnapshot, iMin == int.MaxValue || iMax == int.MinValue ? new Span(input.Start, 0) : new Span(iMin, iMax - iMin));
   }
   /// <summary>
   /// Returns the span selected in the text buffer.
   /// </summary>
   private SnapshotSpan? _GetSelectedBufferSpan() {
      if (this.GetTextView().Selection.IsEmpty) {
         return null;
      }
      SnapshotSpan? spanSelected = null;
      try {
         spanSelected = this.GetTextView().Selection.SelectedSpans[0];
      } catch {
      }
      if (!spanSelected.HasValue) {
         DebugLog.LogMessage("MarkerSpansProvider._GetSelectedSpan - spanSelected is null");
      }
      return spanSelected;
   }
   /// <summary>
   /// Returns the span at the caret position in the text buffer.
   /// </summary>
   private SnapshotSpan? _GetSpanAtCursorPosition() {
      SnapshotSpan? spanAtCursorPos = null;
      try {
         // If the one-character span at the caret cannot be built, such as at the end of the
         // buffer, the exception is swallowed and null is returned.
         spanAtCursorPos = new SnapshotSpan(this.GetTextView().Caret.Position.BufferPosition, 1);
      } catch {
      }
      if (!spanAtCursorPos.HasValue) {
         DebugLog.LogMessage("MarkerSpansProvider._GetSpanAtCursorPosition - spanAtCursorPos is null");
      }
      return spanAtCursorPos;
   }
   #endregion

   #region Event Handlers
   protected void RaiseSpansChanged(SnapshotSpan span) {
      EventHandler<SnapshotSpanEventArgs> handler = LocationsChanged;
      if (handler != null) {
          handler(this, new SnapshotSpanEventArgs(span));
      }
   }
   #endregion

   #region Public Methods
   public void AddSpan(SnapshotSpan spanToAdd, MarkerKind color) {
      try {
         SnapshotSpan RemovedSpan = this._findSpanCollectionOfSpan(spanToAdd);

         // MarkerKind.None only erases: overlapping markers were already removed above, and it
         // returns before any event is raised.
         if (color == MarkerKind.None) {
            return;
         }

         // The span is stored in the snapshot it came with; _findSpanCollectionOfSpan translates
         // it on later calls.
         this.GetSpanLists()[(int)color].Add(spanToAdd);
         if (this._scrollMap != null) {
              this._scrollMap.AddSpan(spanToAdd, ScrollMapKind.CodeHighlight);
         }

         // Both the erased extent and the new span are reported, because either range may need
         // repainting.
         this.RaiseSpansChanged(RemovedSpan);
         this.RaiseSpansChanged(spanToAdd);
      } catch {
      }
   }
   /// <summary>
   /// Removes the markers at the selection or caret and adds the removed span under the chosen color.
   /// </summary>
   public SnapshotSpan? AddCaretSpan(MarkerKind color) {
       // Example: with a red marker from 10 to 40 and the caret at 25, the span 25 to 26 removes
       // it, and the returned 10 to 40 is re-added under the chosen color, recoloring the whole
       // marker.
       SnapshotSpan? en = this.GetSelectionOrCaretSpan();
       if (en.HasValue) {
           this.AddSpan(en.Value, color);
       }
       return en;
   }
   public void AddSelectionSpan(MarkerKind color) {
      try {
         SnapshotSpan? selectedSpan = _GetSelectedBufferSpan();
         if (!selectedSpan.HasValue) {
            DebugLog.LogMessage("Null sel");
            return;
         }

         this.AddSpan(selectedSpan.Value, color);
         this._unselect();
      } catch (Exception ex) {
          DebugLog.LogException(ex);
      }
   }
   /// <summary>
   /// Removes the spans overlapping the given span from the internal span collection.
   /// Returns the span that was removed, translated to the given span's buffer version.
   /// </summary>
   public SnapshotSpan? RemoveSpansAndRaise(SnapshotSpan spanToRemove) {
       try {
           SnapshotSpan RemovedSpan = this._findSpanCollectionOfSpan(spanToRemove);
           // The event carries the requested span, not the removed extent that is returned.
           this.RaiseSpansChanged(spanToRemove);
           return RemovedSpan;
       } catch {
           return null;
       }
   }

   /// <summary>
   /// Markers under the selection or caret are removed and the selection is collapsed even when the
   /// caller only wants the span.
   /// </summary>
   public SnapshotSpan? GetSelectionOrCaretSpan() {
      SnapshotSpan? en;

      try {
         SnapshotSpan? selectedSpan = _GetSelectedBufferSpan();
         if(!selectedSpan.HasValue) {
            selectedSpan = _GetSpanAtCursorPosition();
         }
         if (!selectedSpan.HasValue) {
            return null;
         }

         SnapshotSpan? RemovedSpan = this.RemoveSpansAndRaise(selectedSpan.Value);
         this._unselect();

         // Null when nothing overlapped, because the removed extent is then an empty span.
         if (RemovedSpan.HasValue) {
            if (!RemovedSpan.Value.IsEmpty) {
               en = RemovedSpan;
            } else {
               en = null;
            }
         } else {
            en = null;
         }
      } catch (Exception ex) {
         DebugLog.LogException(ex);
         en = null;
      }
      return en;
   }

   /// <summary>
   /// Collapses the selection to its end point; any failure is ignored.
   /// </summary>
   private void _unselect() {
      try {
         Microsoft.VisualStudio.Text.VirtualSnapshotPoint newSel = this.GetTextView().Selection.End;
         this.GetTextView().Selection.Select(newSel, newSel);
      } catch {

      }
   }
   #endregion
}
