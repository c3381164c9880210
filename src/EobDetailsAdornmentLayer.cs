/*
 * Keeps one CodeMapEntry per code element or region and places an end-of-block detail panel after
 * the line that closes its body. Model events (added, renamed, removed, updated) change the
 * _detailsAdornmentUIs list on the calling thread. Showing and removing the visuals is queued on
 * the dispatcher at Render priority through small state objects that carry the entry and this
 * layer. Display is gated by options that are re-read whenever the tagger is attached.
 * OnSpanChanged redraws each entry whose last body character falls inside the changed span.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text.Projection;

using SyvoRix.CodeSMART.Features.EVE;
using App.CodeMap;

/// <summary>
/// Adornment layer that shows end-of-block details for code elements and regions.
/// </summary>
internal sealed partial class EobDetailsAdornmentLayer : AdornmentLayerBase {

    IClassificationFormatMap fmap;
    Brush _txtColor;
    IWpfTextView textView;
    /// <summary>
    /// Master switch: when false, DisplayAdornment and OnSpanChanged do nothing, though entries are
    /// still added to the list.
    /// </summary>
    bool _optFav;
    /// <summary>
    /// Element entries are shown only when this is on; _optFavRegion plays the same role for region
    /// entries.
    /// </summary>
    bool _optFavMembering;
    bool _optFavRegion;
    bool _optHotspot;
    /// <summary>
    /// The setting is a percentage turned into a fraction, so 75 becomes 0.75.
    /// </summary>
    double _scf;
    /// <summary>
    /// Entries are created even while display is off, so turning the option on later can redraw
    /// them.
    /// </summary>
    List<CodeMapEntry> _detailsAdornmentUIs = new List<CodeMapEntry>();
    /// <summary>
    /// Kinds that may get details; any other kind, for example a field, is rejected by
    /// IsCodeElementValid.
    /// </summary>
    List<CodeElementKind> _types = new List<CodeElementKind>();
    /// <summary>
    /// Text shown before an element's name, filled only for C#; for other languages every lookup
    /// misses.
    /// </summary>
    Dictionary<CodeElementKind, string> _signs = new Dictionary<CodeElementKind, string>();

    /// <summary>
    /// Creates the layer for the given view.
    /// </summary>
    /// <param name="view"></param>
    /// <param name="flags"></param>
    /// <param name="operations"></param>
    /// <param name="manager"></param>
    /// <param name="formatMap"></param>
    public EobDetailsAdornmentLayer(IWpfTextView view, FlagSet flags, IEditorOperations operations, IOutliningManager manager, IClassificationFormatMap formatMap)
        : base("CS14EobDetailsAdornmentLayer", view, flags, operations, manager) {
        fmap = formatMap;
        textView = view;

        // Property accessors are included here, so accessor bodies can get their own details.
        _types.AddRange(new CodeElementKind[] { CodeElementKind.Namespace, CodeElementKind.Class, CodeElementKind.Module, CodeElementKind.Interface, CodeElementKind.Enum, CodeElementKind.Function, CodeElementKind.Constructor, CodeElementKind.Destructor, CodeElementKind.Property, CodeElementKind.PropertyAccessor, CodeElementKind.Struct, CodeElementKind.Operator, CodeElementKind.Event });
        LanguageKind language = CodeElementSpans.GetSourceLanguage(view.TextBuffer);
        switch (language) {
            case LanguageKind.CSharp: {
                    _signs.Add(CodeElementKind.Namespace, "namespace ");
                    _signs.Add(CodeElementKind.Class, "class ");
                    _signs.Add(CodeElementKind.Interface, "interface ");
                    _signs.Add(CodeElementKind.Enum, "enum ");
                    _signs.Add(CodeElementKind.Struct, "struct ");
                    _signs.Add(CodeElementKind.Operator, "operator ");
                    _signs.Add(CodeElementKind.Event, "event ");
                    break;
                }
        }

        InitOnChangesOnCodeElements();
        // Fonts are read here regardless of the option; AttachTagger reloads them only when
        // details are enabled.
        SetFonts();
    }

    /// <summary>
    /// Reads all options.
    /// </summary>
    void InitOnChangesOnCodeElements() {
        _optFav = Settings.Default.EVE_ShowEobDetails;
        _optFavMembering = Settings.Default.EVE_ShowEobDetails_ForMembers;
        _optFavRegion = Settings.Default.EVE_ShowEobDetails_ForRegions;
        _optHotspot = Settings.Default.EVE_ShowHotspots;
        _scf = Settings.Default.EVE_EobScaleDownFactor / 100.0;
    }

    public override void Refresh() {
        base.Refresh();
    }
    /// <summary>
    /// Clears the adornments, re-reads the options and redraws the whole buffer.
    /// </summary>
    public override void AttachTagger(FlagSet flags) {
        // The order matters: queue removal of the visuals, re-read the options, reload the fonts,
        // then redraw.
        ClearAdornments();
        InitOnChangesOnCodeElements();
        if (_optFav) {
            SetFonts();
        }
        var buff = textView.TextBuffer.CurrentSnapshot;
        // A span over the whole snapshot intersects every non-empty body, so each stored entry is
        // offered for display again.
        OnSpanChanged(new SnapshotSpan(buff, 0, buff.Length));
        base.AttachTagger(flags);
    }
    /// <summary>
    /// Adds details for a code element.
    /// </summary>
    /// <param name="element"></param>
    public override void OnElementAdded(CodeModelElement element) {
        try {
            if (IsCodeElementValid(element)) {
                CodeMapEntry detailsElement = CreateDetailsAdornment(element);
                if (detailsElement != null) {
                    DisplayAdornment(detailsElement, null);
                }
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Replaces details for a renamed code element, reusing its panel.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="oldName"></param>
    public override void OnElementRenamed(CodeModelElement element, string oldName) {
        try {
            // Only the side effect is used: in tracking mode this refreshes the element's cached
            // span for the current snapshot.
            element.GetElementSpan();
            EobDetailPanel detailPanel = null;
            // The loop breaks right after Remove, so the changed list is never enumerated again,
            // which would throw.
            foreach (CodeMapEntry entry in _detailsAdornmentUIs) {
                try {
                    if (entry.CodeElement == element) {
                        if (entry.EobDetailUI != null) {
                            // The old panel is detached from its entry and handed to
                            // DisplayAdornment with the new entry.
                            detailPanel = entry.EobDetailUI;
                            entry.EobDetailUI = null;
                        }
                        _detailsAdornmentUIs.Remove(entry);
                        break;
                    }
                }
                catch (Exception ex) {
                    DebugLog.LogException(ex);
                }
            }
            // If the renamed element no longer qualifies, the old entry is gone and no new one is
            // made, so the detached panel is not passed on.
            if (IsCodeElementValid(element)) {
                CodeMapEntry detailsElement = CreateDetailsAdornment(element);
                if (detailsElement != null) {
                    DisplayAdornment(detailsElement, detailPanel);
                }
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Removes details of a code element.
    /// </summary>
    /// <param name="element"></param>
    public override void OnElementRemoved(CodeModelElement element) {
        try {
            foreach (CodeMapEntry detailsElement in _detailsAdornmentUIs) {
                // A fresh state object per iteration captures this entry for the callback queued
                // below.
                RemoveElementState state = new RemoveElementState();
                state.Owner = this;
                state.Entry = detailsElement;
                try {
                    if (state.Entry.CodeElement == element) {
                        _detailsAdornmentUIs.Remove(state.Entry);
                        // The entry leaves the list at once, while its visual is removed later on
                        // the UI thread.
                        GetDispatcher().BeginInvoke(DispatcherPriority.Render, new Action(state.RemoveAdornment));
                        break;
                    }
                }
                catch (Exception ex) {
                    DebugLog.LogException(ex);
                }
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Logs all entries.
    /// </summary>
    private void LogEntries() {
        foreach (CodeMapEntry detailsElement in _detailsAdornmentUIs) {
            try {
                try {
                    // Region entries have no CodeElement, and the resulting exception is swallowed
                    // by the empty catch so the walk goes on.
                    DebugLog.LogFormat("    walking: {0}, hash:{1}", new object[] { detailsElement.CodeElement.GetName(), detailsElement.CodeElement.GetHashCode() });
                }
                catch { }
            }
            catch (Exception ex) {
                DebugLog.LogException(ex);
            }
        }
    }
    /// <summary>
    /// Adds details for a region.
    /// </summary>
    /// <param name="region"></param>
    public override void OnRegionAdded(TrackedSpanNode region) {
        try {
            // Regions skip the kind and line-break checks that elements must pass.
            CodeMapEntry detailsElement = CreateDetailsAdornment(region);
            if (detailsElement != null) {
                DisplayAdornment(detailsElement, null);
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Replaces details for a renamed region, reusing its panel.
    /// </summary>
    /// <param name="region"></param>
    /// <param name="oldName"></param>
    public override void OnRegionRenamed(TrackedSpanNode region, string oldName) {
        try {
            EobDetailPanel detailPanel = null;
            var buff = GetTextView().TextBuffer.CurrentSnapshot;
            region.GetSpanFor(buff);
            foreach (CodeMapEntry detailsElement in _detailsAdornmentUIs) {
                try {
                    // Same pattern as OnElementRenamed: find the region's entry, take its panel,
                    // remove it, then break before the list is enumerated again.
                    if (detailsElement.Region == region) {
                        if (detailsElement.EobDetailUI != null) {
                            detailPanel = detailsElement.EobDetailUI;
                            detailsElement.EobDetailUI = null;
                        }
                        _detailsAdornmentUIs.Remove(detailsElement);
                        break;
                    }
                }
                catch (Exception ex) {
                    DebugLog.LogException(ex);
                }
            }
            CodeMapEntry a = CreateDetailsAdornment(region);
            if (a != null) {
                DisplayAdornment(a, detailPanel);
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Removes details of a region.
    /// </summary>
    /// <param name="region"></param>
    public override void OnRegionRemoved(TrackedSpanNode region) {
        // Unlike OnElementRemoved, there is no outer handler here; the return ends the walk right
        // after Remove.
        foreach (CodeMapEntry detailsElement in _detailsAdornmentUIs) {
            RemoveRegionState state = new RemoveRegionState();
            state.Owner = this;
            state.Entry = detailsElement;
            try {
                if (state.Entry.Region == region) {
                    _detailsAdornmentUIs.Remove(state.Entry);
                    GetDispatcher().BeginInvoke(DispatcherPriority.Render, new Action(state.RemoveAdornment));
                    return;
                }
            }
            catch (Exception ex) {
                DebugLog.LogException(ex);
            }
        }

    }
    /// <summary>
    /// Checks whether the element can show details in the editor.
    /// </summary>
    /// <param name="element">Code element.</param>
    /// <returns>True or false.</returns>
    bool IsCodeElementValid(CodeModelElement element) {
        // A body qualifies only when it is non-empty and spans a line break, so a one-line body
        // such as "{ return 1; }" gets no details.
        if (_types.Contains(element.GetKind())) {
            Span elementSpan = element.GetBodySpan();
            return !elementSpan.IsEmpty && TextViewHelpers.SpanHasLineBreak(elementSpan, GetTextView().TextBuffer);
        }
        return false;
    }
    /// <summary>
    /// Shows details of the entry with analyzing options.
    /// </summary>
    private void DisplayAdornment(CodeMapEntry detailsElement, EobDetailPanel detailPanel) {
        DetailPlacementState state = new DetailPlacementState();
        state.Owner = this;
        state.Panel = detailPanel;
        state.Entry = detailsElement;
        // A null entry or a disabled master option ends here, before anything is queued.
        if (state.Entry == null || !_optFav) {
            return;
        }
        // Element entries need the member option and region entries need the region option.
        if ((state.Entry.CodeElement != null && _optFavMembering) || (state.Entry.Region != null && _optFavRegion)) {
            GetDispatcher().BeginInvoke(DispatcherPriority.Render, new Action(state.ShowAdornment));
        }
    }
    /// <summary>
    /// Detaches the panel handler when the adornment is removed.
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="element"></param>
    private void OnAdornmentRemoved(object tag, UIElement element) {
        try {
            EobDetailPanel panel = element as EobDetailPanel;
            if (panel != null) {
                // A new delegate with the same target and method compares equal, so this removes
                // the OnClickScroll handler.
                panel.RemoveSpanChangedHandler(new EventHandler<EobDetailPanel.TrackingSpanEventArgs>(OnClickScroll));
            }
        }
        catch { }
    }
    /// <summary>
    /// Initialize font faces for visual.
    /// </summary>
    private void SetFonts() {
        // The editor's default font family and size are pushed to PackageServices, and the text
        // brush is kept in _txtColor.
        PackageServices.SetEditorFontFamily(fmap.DefaultTextProperties.Typeface.FontFamily);
        PackageServices.SetEditorFontSize(fmap.DefaultTextProperties.FontRenderingEmSize);
        _txtColor = fmap.DefaultTextProperties.ForegroundBrush;
    }
    /// <summary>
    /// Registers an updated code element.
    /// </summary>
    /// <param name="element">Code element.</param>
    public override void OnElementUpdated(CodeModelElement element) {
        if (IsCodeElementValid(element)) {
            // The old visual's removal is queued and a new entry is added, but nothing is
            // displayed until a later OnSpanChanged reaches it.
            OnElementRemoved(element);
            CreateDetailsAdornment(element);
        }
    }
    /// <summary>
    /// Registers an updated region.
    /// </summary>
    /// <param name="region">Region.</param>
    public override void OnRegionUpdated(TrackedSpanNode region) {
        // No validity check is made for regions, so each update replaces the entry.
        OnRegionRemoved(region);
        CreateDetailsAdornment(region);
    }
    /// <summary>
    /// Creating details entry by code element.
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    CodeMapEntry CreateDetailsAdornment(CodeModelElement element) {
        string typeSign = string.Empty;
        // On a miss TryGetValue sets typeSign to null, overwriting the empty-string start value.
        _signs.TryGetValue(element.GetKind(), out typeSign);
        CodeMapEntry detailsAdornmentCurrent = new CodeMapEntry(element, typeSign);
        // A constructor never returns null, so the entry is always added.
        if (detailsAdornmentCurrent != null) {
            _detailsAdornmentUIs.Add(detailsAdornmentCurrent);
        }
        return detailsAdornmentCurrent;
    }
    /// <summary>
    /// Creating details entry by region.
    /// </summary>
    /// <param name="region"></param>
    /// <returns></returns>
    CodeMapEntry CreateDetailsAdornment(TrackedSpanNode region) {
        CodeMapEntry detailsAdornmentCurrent = new CodeMapEntry(region);
        if (detailsAdornmentCurrent != null) {
            _detailsAdornmentUIs.Add(detailsAdornmentCurrent);
        }
        return detailsAdornmentCurrent;
    }
    /// <summary>
    /// Computes the position at the end of the line that closes the entry's body.
    /// </summary>
    /// <param name="entry"></param>
    /// <returns></returns>
    private AdornmentLayout? GetAdornmentLayout(CodeMapEntry entry) {
        if (entry == null || GetTextView() == null) {
            return null;
        }
        // An element whose body span was empty when CreateTrackingSpans ran has no tracking span
        // and gets no layout; the same holds for a region without an end tracking span.
        if (entry.CodeElement != null && entry.CodeElement.GetBodyTrackingSpan() == null) {
            return null;
        }
        if (entry.Region != null && entry.Region.GetEndTrackingSpan() == null) {
            return null;
        }
        ITextSnapshot snapshot = GetTextView().TextBuffer.CurrentSnapshot;
        // Element entries are placed by their body span, region entries by their end span.
        Span bodySpan = entry.CodeElement != null ? entry.CodeElement.GetBodySpanAt(snapshot) : entry.Region.GetEndSpanFor(snapshot);
        if (bodySpan.IsEmpty) {
            return null;
        }
        IWpfTextViewLine line = null;
        try {
            // The lookup throws when the position is not in a formatted line; that is treated like
            // a missing line.
            line = GetTextView().GetTextViewLineContainingBufferPosition(new SnapshotPoint(snapshot, bodySpan.End));
        }
        catch { }
        if (line == null) {
            return null;
        }
        // A view line's Length excludes the line break, so lineEnd is just past the last
        // character; a line starting at 100 with length 12 gives 112.
        int lineEnd = line.Start.Position + line.Length;
        // Zero means an empty first line, which has no position to place the panel after.
        if (lineEnd <= 0) {
            return null;
        }
        SnapshotPoint endPoint = new SnapshotPoint(snapshot, lineEnd);
        AdornmentLayout layout = new AdornmentLayout();
        layout.IntersectionSpan = new SnapshotSpan(snapshot, lineEnd, 0);
        layout.TextLineTop = line.Top;
        // The panel starts 4 units right of the end of the line's text.
        layout.TextLeft = line.GetCharacterBounds(endPoint).Left + 4d;
        layout.TextLineHeigth = line.Height;
        return layout;
    }
    /// <summary>
    /// Scroll on to line.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    void OnClickScroll(object sender, EobDetailPanel.TrackingSpanEventArgs args) {
        // The stored tracking span is resolved in the current snapshot, so edits made after the
        // panel was built are followed.
        SnapshotSpan spanToGo = args.GetTrackingSpan().GetSpan(GetTextView().TextBuffer.CurrentSnapshot);
        if (spanToGo.IsEmpty) {
            return;
        }
        // Jumps to the line that contains the span's start.
        editorOperations.GotoLine(spanToGo.Start.GetContainingLine().LineNumber);
    }
    /// <summary>
    /// Remove all adornments.
    /// </summary>
    public override void ClearAdornments() {
        // The visuals are removed later at Render priority while base.ClearAdornments runs at
        // once; the entry list itself is kept.
        GetDispatcher().BeginInvoke(DispatcherPriority.Render, new Action(RemoveAllAdornments));

        base.ClearAdornments();
    }
    /// <summary>
    /// Redraw details if text changed.
    /// </summary>
    /// <param name="span"></param>
    public override void OnSpanChanged(SnapshotSpan span) {
        // With details off, nothing is redrawn even though entries keep being collected.
        if (!_optFav) {
            return;
        }

        if (_detailsAdornmentUIs.Count > 0) {

            IBufferGraph map = GetTextView().BufferGraph;
            ITextBuffer visualBuffer = null;
            try {
                visualBuffer = GetTextView().TextViewModel.VisualBuffer;
            }
            catch { }
            ITextSnapshot textViewBuffer = GetTextView().TextBuffer.CurrentSnapshot;

            // An empty span stands for the view's formatted lines, so a zero-length change redraws
            // whatever is currently laid out.
            SnapshotSpan currtextSpan = (span.IsEmpty ? GetTextView().TextViewLines.FormattedSpan : span).TranslateTo(textViewBuffer, SpanTrackingMode.EdgeInclusive);
            foreach (CodeMapEntry detailsElement in _detailsAdornmentUIs) {
                // span of name description
                if (detailsElement.CodeElement != null) {
                    // Only the side effect is used, as in OnElementRenamed.
                    detailsElement.CodeElement.GetElementSpan();
                }
                else {
                    detailsElement.Region.GetSpanFor(textViewBuffer);
                }
                // span of another description
                Span elementSpan = detailsElement.CodeElement != null ? detailsElement.CodeElement.GetBodySpanAt(textViewBuffer) : detailsElement.Region.GetEndSpanFor(textViewBuffer);
                if (!elementSpan.IsEmpty) {
                    // A one-character span on the last body character; a body starting at 200 with
                    // length 150 ends at 350, giving [349, 350).
                    SnapshotSpan viewSpan = new SnapshotSpan(textViewBuffer, (elementSpan.End - 1), 1);
                    // если контролы пересекаются
                    if (currtextSpan.IntersectsWith(viewSpan)) {
                        NormalizedSnapshotSpanCollection mappedSpans = null;
                        // текующий буфер не нулевой
                        if (visualBuffer != null) {
                            // Entries whose last body character maps to nothing in the visual
                            // buffer are not redrawn.
                            mappedSpans = map.MapUpToBuffer(viewSpan, SpanTrackingMode.EdgeInclusive, visualBuffer);
                            // если колекция не нулевая и.. то обновляем детальку
                            if (mappedSpans != null && mappedSpans.Count > 0) {
                                DisplayAdornment(detailsElement, null);
                            }
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// Removes all adornments from the layer.
    /// </summary>
    private void RemoveAllAdornments() {
        try {
            adornmentLayer.RemoveAllAdornments();
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    private sealed partial class RemoveElementState {
        /// <summary>
        /// Carries the entry and its owning layer into the removal callback queued by
        /// OnElementRemoved.
        /// </summary>
        public CodeMapEntry Entry;
        public EobDetailsAdornmentLayer Owner;
    }

    private sealed partial class RemoveRegionState {
        /// <summary>
        /// Same role for regions, used by OnRegionRemoved.
        /// </summary>
        public CodeMapEntry Entry;
        public EobDetailsAdornmentLayer Owner;
    }

    private sealed partial class DetailPlacementState {
        /// <summary>
        /// The panel reused from a rename, or null when a new one is needed.
        /// </summary>
        public EobDetailPanel Panel;
        public CodeMapEntry Entry;
        public EobDetailsAdornmentLayer Owner;
    }
    /// <summary>
    /// Position of a detail adornment.
    /// </summary>
    private struct AdornmentLayout {
        /// <summary>
        /// Zero-length span at the end of the closing line, where the panel is anchored.
        /// </summary>
        public SnapshotSpan IntersectionSpan;
        public double TextLineTop;
        public double TextLeft;
        /// <summary>
        /// Height of the view line that holds the closing text, used with TextLineTop to place the
        /// panel vertically.
        /// </summary>
        public double TextLineHeigth;
    }
}
