/*
 * Draws a kind icon to the left of each declaration line for code-model elements whose kind has an
 * entry in _matchingElements. It keeps one ElementImageItem per element, holding its image paths
 * and, once placed, its view. Element add, rename and update events create items, and rename and
 * remove drop the old ones. OnSpanChanged places the items whose spans meet the changed or visible
 * range and drops the items whose spans have become empty. Every change to the adornment layer is
 * posted to the view's dispatcher at Render priority. Actions from an icon's menu come back
 * through ElementImage_ActionExecuted and act on the element's tracked span through the editor
 * operations.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Projection;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using App.CodeMap;

internal sealed partial class ElementImagesAdornmentLayer : AdornmentLayerBase
{
    /// <summary>
    /// Side length of each icon and of the go-to-end menu glyph, in WPF units; it is also taken
    /// from the text height to center the icon vertically.
    /// </summary>
    private const double ImageWidthGlyph = 14;
    /// <summary>
    /// Gap kept between the icon's right edge and the first non-blank character of the declaration
    /// line.
    /// </summary>
    private const double ImageWidthGlyphSpace = 8;
    /// <summary>
    /// The icons are resources of the extension's assembly; e.g. a class in a dark theme uses
    /// ".../Graphics/CodeElements/class~vs11D.png".
    /// </summary>
    private const string ImageFolder = "pack://application:,,,/VsEditorTools;component/Graphics/CodeElements";
    /// <summary>
    /// Theme suffix set by SetProperImages and appended to every icon file name.
    /// </summary>
    private string extImage;
    private string goToEndPointImage;
    /// <summary>
    /// Maps each supported element kind to its icon's base file name; an element of any other kind
    /// never gets an item. Module shares the class icon.
    /// </summary>
    private Dictionary<CodeElementKind, string> _matchingElements;
    private IWpfTextView _viewWPF;
    private bool darkTheme;
    /// <summary>
    /// Read by OnSpanChanged; when false nothing is drawn, though items are still created and
    /// removed.
    /// </summary>
    private bool showElimages;
    /// <summary>
    /// One item per element, found by reference comparison of CodeElement.
    /// </summary>
    private List<ElementImageItem> _elementImages = new List<ElementImageItem>();

    public ElementImagesAdornmentLayer(IWpfTextView textView,
        FlagSet viewTagger,
        IEditorOperations editorOperations,
        IOutliningManager outliningManager) : base("CS14ElImagesAdornmentLayer", textView, viewTagger, editorOperations, outliningManager)
    {
        this._viewWPF = textView;
        // The theme must be read before SetProperImages, which picks the suffix from it.
        this.darkTheme = ThemeHelper.IsDarkTheme();
        this.UpdateImageSettings();
        this.SetProperImages();

        Dictionary<CodeElementKind, string> matchingElements = new Dictionary<CodeElementKind, string>();
        matchingElements.Add(CodeElementKind.Class, "class");
        matchingElements.Add(CodeElementKind.Module, "class");
        matchingElements.Add(CodeElementKind.Interface, "interface");
        matchingElements.Add(CodeElementKind.Enum, "enum");
        matchingElements.Add(CodeElementKind.Event, "event");
        matchingElements.Add(CodeElementKind.Function, "method");
        matchingElements.Add(CodeElementKind.Constructor, "method-constructor");
        matchingElements.Add(CodeElementKind.Property, "property");
        matchingElements.Add(CodeElementKind.Struct, "struct");
        matchingElements.Add(CodeElementKind.Operator, "operator");
        this._matchingElements = matchingElements;
    }

    private void UpdateImageSettings()
    {
        // The setting is read only here, from the constructor and from AttachTagger, so a change
        // takes effect when a tagger is attached again.
        this.showElimages = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_ShowDefinitionKindImages;
    }

    /// <summary>
    /// Rebuilds after a theme or settings change. The clear is posted first, and each existing item
    /// then gets paths for the current theme. The redraw posted by OnSpanChanged runs after the
    /// clear, because both use Render priority and operations of the same priority run in posting
    /// order. base.AttachTagger then stores the tagger and redraws again over the formatted span.
    /// </summary>
    public override void AttachTagger(FlagSet viewTagger)
    {
        this.ClearAdornments();
        this.darkTheme = ThemeHelper.IsDarkTheme();
        this.UpdateImageSettings();
        this.SetProperImages();
        foreach (var elementImage in this._elementImages)
        {
            string code = null;
            // An item whose kind has no entry keeps its earlier paths.
            if (this._matchingElements.TryGetValue(elementImage.CodeElement.GetKind(), out code))
            {
                // For example, an interface in a light theme gets ImageFolder followed by
                // /interface~vs11L.png.
                elementImage.SetImageSources(
                    string.Format("{0}/{1}{2}.png", ImageFolder, code, this.extImage), 
                    this.goToEndPointImage);
            }
        }
        ITextSnapshot currentSnapshot = this._viewWPF.TextBuffer.CurrentSnapshot;
        // A span over the whole buffer makes every item with a non-empty span a candidate, not
        // only the items on visible lines.
        this.OnSpanChanged(new SnapshotSpan(currentSnapshot, 0, currentSnapshot.Length));
        base.AttachTagger(viewTagger);
    }

    private void SetProperImages()
    {
        // The suffix picks the dark or light icon set; e.g. a class in a dark theme uses
        // "class~vs11D.png".
        this.extImage = this.darkTheme ? "~vs11D" : "~vs11L";
        // Theme-matched icon for the go-to-end menu entry, shared by all items.
        goToEndPointImage = (string.Format("{0}/EVE_GoToEndPoint{1}.png", 
            ImageFolder, 
            this.extImage));
    }

    public override void OnElementAdded(CodeModelElement element)
    {
        try
        {
            // Elements of unsupported kinds are ignored; a new item has no view yet, so there is
            // no old view to remove.
            if (this.IsValidElement(element))
            {
                ElementImageItem elementImage = this.AddClassImages(element);
                if (elementImage != null)
                    this.AdjustPositionOfAdornment(elementImage, null);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    public override void OnElementRenamed(CodeModelElement element, string oldName)
    {
        try
        {
            ITextBuffer buffer = this.GetTextView().TextBuffer;
            ITextSnapshot currentSnapshot = buffer.CurrentSnapshot;
            element.GetElementSpan();
            ElementImageView image = null;
            // Takes the element's item out of the list but keeps its view, so the posted placement
            // can remove that view from the layer. The break right after Remove matters, because
            // continuing the foreach over the changed list would throw.
            foreach (ElementImageItem elementImage in this._elementImages)
            {
                if (elementImage.CodeElement == element)
                {
                    if (elementImage.ElImageUI != null)
                        image = elementImage.ElImageUI;
                    this._elementImages.Remove(elementImage);
                    break;
                }
            }
            // An element whose kind is no longer supported gets no new item.
            if (!this.IsValidElement(element))
                return;
            // The new item starts with no view, so placement removes the old view and builds a
            // fresh one.
            ElementImageItem elementImage1 = this.AddClassImages(element);
            this.AdjustPositionOfAdornment(elementImage1, image);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    public override void OnElementRemoved(CodeModelElement element)
    {
        try
        {
            ITextBuffer buffer = this.GetTextView().TextBuffer;
            ITextSnapshot currentSnapshot = buffer.CurrentSnapshot;
            List<ElementImageItem> elImages = this._elementImages;
            // Same search as in OnElementRenamed; the break again stops the foreach before the
            // changed list is enumerated further.
            foreach (ElementImageItem elementImage in elImages)
            {
                if (elementImage.CodeElement == element)
                {
                    if (elementImage.ElImageUI != null)
                    {
                        ElementImageItem removedImage = elementImage;
                        // The list entry goes now, but the view leaves the layer later on the
                        // dispatcher thread; removedImage holds the item for that callback.
                        GetDispatcher().BeginInvoke(DispatcherPriority.Render, (Action)(() =>
                        {
                            try
                            {
                                this.adornmentLayer.RemoveAdornment(removedImage.ElImageUI);
                            }
                            catch (Exception ex)
                            {
                                DebugLog.LogException(ex);
                            }
                         }));
                    }
                    this._elementImages.Remove(elementImage);
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private bool IsValidElement(CodeModelElement element)
    {
        // Support is decided by kind alone.
        return this._matchingElements.ContainsKey(element.GetKind());
    }

    private void AdjustPositionOfAdornment(ElementImageItem elementImage, ElementImageView oldImg)
    {
        if (elementImage == null)
            return;
        // Posting at Render priority keeps layer changes in the order they were posted, and the
        // old view is removed in the same callback that places the new one. A null item, as
        // AddClassImages returns for unsupported kinds, posts nothing.
        GetDispatcher().BeginInvoke(DispatcherPriority.Render, (Action)(() =>
        {
            try
            {
                if (oldImg != null)
                    this.adornmentLayer.RemoveAdornment(oldImg);
                this.AdjustPositionOfAdornment(elementImage);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }));
    }

    /// <summary>
    /// Places the item's icon left of the first non-blank character of the declaration line; the
    /// icon is made on first placement and reused after that. A line that is not formatted now
    /// leaves the icon off the layer.
    /// </summary>
    private void AdjustPositionOfAdornment(ElementImageItem elementImage)
    {
        ImageLayout? layout = this.GetAdjustedPositionOfAdornment(elementImage);
        ElementImageView image = elementImage.ElImageUI;
        // The current view always comes off the layer first, so an item is never added twice, and
        // a failed layout leaves it off.
        if (image != null)
            this.adornmentLayer.RemoveAdornment(image);
        if (layout == null)
            return;

        if (image == null)
        {
            image = new ElementImageView(elementImage.CodeElement.GetElementTrackingSpan(), this.darkTheme);
            elementImage.ElImageUI = image;
        }
        else
        {
            // A reused view is pointed at the element's current tracking span.
            image.SetCurrentSpan(elementImage.CodeElement.GetElementTrackingSpan());
        }

        // Taking the icon off the layer unloads it, which detaches both handlers; they are attached
        // again on every placement, once each.
        image.Unloaded -= new RoutedEventHandler(this.ElementImage_Unloaded);
        image.Unloaded += new RoutedEventHandler(this.ElementImage_Unloaded);
        image.RemoveElementActivated(new EventHandler<TrackingSpanEventArgs>(this.ElementImage_ActionExecuted));
        image.AddElementActivated(new EventHandler<TrackingSpanEventArgs>(this.ElementImage_ActionExecuted));

        // A bad URI or a failed image load is logged, and the icon is still placed without a
        // picture.
        try
        {
            image.previewImage.Source = new BitmapImage(new Uri(elementImage.ImgSrc, UriKind.Absolute));
            image.mnuGoToEndTag.Icon = new Image { Source = new BitmapImage(new Uri(elementImage.GoToEndTagImgSrc, UriKind.Absolute)), Width = ImageWidthGlyph, Height = ImageWidthGlyph };
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }

        image.Width = ImageWidthGlyph;
        image.Height = ImageWidthGlyph;
        Canvas.SetLeft(image, layout.Value.left);
        // verticalOffset is negative when the text is taller than the icon, lifting the icon so it
        // centers on the text.
        Canvas.SetTop(image, layout.Value.top + layout.Value.verticalOffset);
        // TextRelative ties the icon to the one-character span before the declaration text, so it
        // moves with that text.
        this.adornmentLayer.AddAdornment(AdornmentPositioningBehavior.TextRelative, layout.Value.span, null, image, null);
    }

    /// <summary>
    /// Adds an item for an element that has none yet; it is drawn on the next span change.
    /// </summary>
    public override void OnElementUpdated(CodeModelElement element)
    {
        // Checks by reference, so an element never gets a second item.
        foreach (ElementImageItem elementImage in this._elementImages)
        {
            if (elementImage.CodeElement == element)
                return;
        }
        // For unsupported kinds AddClassImages returns null and adds nothing.
        this.AddClassImages(element);
    }

    /// <summary>
    /// Region updates do not affect icons.
    /// </summary>
    public override void OnRegionUpdated(TrackedSpanNode region)
    {
    }

    private ElementImageItem AddClassImages(CodeModelElement element)
    {
        // A null or unsupported element yields null; otherwise the item is appended to
        // _elementImages before it is returned.
        if (element == null)
            return null;
        string code = null;
        if (!this._matchingElements.TryGetValue(element.GetKind(), out code))
            return null;
        ElementImageItem elementImage = new ElementImageItem(element, string.Format("{0}/{1}{2}.png",
            ImageFolder,
            code,
            this.extImage),
            this.goToEndPointImage);

        if (elementImage != null)
            this._elementImages.Add(elementImage);
        return elementImage;
    }

    #region For Placing Class Icon Images

    /// <summary>
    /// Computes the icon's position from the element's current span and the formatted line holding
    /// its start. Example: a line with Bottom 100, LineHeight 16 and TextHeight 18, whose first
    /// non-blank character has Left 40, gives top 100 - 16 + 2 = 86, left 40 - 14 - 8 = 18 and
    /// verticalOffset -(18 - 14) / 2 = -2. The icon's top therefore lands at 84.
    /// </summary>
    private ImageLayout? GetAdjustedPositionOfAdornment(ElementImageItem im)
    {
        if (im == null || im.CodeElement.GetElementTrackingSpan() == null)
            return null;

        ITextSnapshot currentSnapshot = this.GetTextView().TextBuffer.CurrentSnapshot;
        SnapshotSpan span = im.CodeElement.GetElementTrackingSpan().GetSpan(currentSnapshot);
        if (span.IsEmpty)
            return null;

        IWpfTextViewLine lineWrapper0 = null;
        try
        {
            // Any exception while finding the view line is swallowed and treated as no line, so
            // the element gets no icon.
            lineWrapper0 = this.GetTextView().GetTextViewLineContainingBufferPosition(span.Start);
        }
        catch
        {
        }

        if (lineWrapper0 == null)
            return null;

        // The result is used as a buffer position; 0 or less gives no icon, because the anchor
        // span needs the character before it.
        int line = TextViewHelpers.GetFirstNonWhitespacePosition(lineWrapper0, currentSnapshot);
        if (line <= 0)
            return null;

        SnapshotPoint startPoint = new SnapshotPoint(currentSnapshot, line);

        // The anchor is the single character just before the first non-blank one.
        return new ImageLayout
        {
            span = new SnapshotSpan(currentSnapshot, line - 1, 1),
            top = lineWrapper0.Bottom - this.GetTextView().LineHeight + 2,
            left = lineWrapper0.GetCharacterBounds(startPoint).Left - ImageWidthGlyph - ImageWidthGlyphSpace,
            verticalOffset = -(lineWrapper0.TextHeight - ImageWidthGlyph) / 2
        };
    }

    /// <summary>
    /// Handles the icon's menu actions against the element's tracked span. Cut, Copy, Delete and
    /// Select first select the span's whole lines through SelectSpan. Copy shows the big icon only
    /// when the copy succeeds and then clears the selection, while Select leaves the selection in
    /// place. Errors are logged.
    /// </summary>
    private void ElementImage_ActionExecuted(object sender, TrackingSpanEventArgs e)
    {
        try
        {
            switch (e.GetSource())
            {
                case ClipboardSource.GoToEndTag:
                    ITextSnapshot textSnaptshot = this.GetTextView().TextBuffer.CurrentSnapshot;
                    SnapshotSpan span = e.GetTrackingSpan().GetSpan(textSnaptshot);
                    if (span.IsEmpty)
                        return;
                    // Moves to the line holding the span's end; both sides use zero-based line
                    // numbers.
                    this.editorOperations.GotoLine(span.End.GetContainingLine().LineNumber);
                    break;
                case ClipboardSource.Cut:
                    this.SelectSpan(e.GetTrackingSpan());
                    if (this.editorOperations.CanCut)
                        this.editorOperations.CutSelection();

                    break;
                case ClipboardSource.Copy:
                    this.SelectSpan(e.GetTrackingSpan());
                    if (this.editorOperations.CopySelection())
                    {
                        ElementImageView elementImage = sender as ElementImageView;
                        if (elementImage != null)
                            elementImage.ShowBigIcon();
                    }

                    this.editorOperations.ResetSelection();
                    break;
                case ClipboardSource.Delete:
                    this.SelectSpan(e.GetTrackingSpan());
                    if (this.editorOperations.CanDelete)
                        this.editorOperations.Delete();

                    break;
                case ClipboardSource.Select:
                    this.SelectSpan(e.GetTrackingSpan());
                    break;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Detaches the two handlers that placement attaches, so a view taken off the layer stops
    /// routing actions here until it is placed again; any error is ignored.
    /// </summary>
    private void ElementImage_Unloaded(object sender, RoutedEventArgs e)
    {
        try
        {
            ElementImageView image = sender as ElementImageView;
            if (image == null)
                return;

            image.Unloaded -= new RoutedEventHandler(this.ElementImage_Unloaded);
            image.RemoveElementActivated(new EventHandler<TrackingSpanEventArgs>(this.ElementImage_ActionExecuted));
        }
        catch
        {
        }
    }

    /// <summary>
    /// Selects whole lines. The caret goes to the right edge of the last character of the line
    /// holding the span end, then moves with extendSelection to offset 0 on the line holding the
    /// span start. This leaves the caret at the start and the anchor at the end. An empty span is
    /// logged and the selection is left as it is.
    /// </summary>
    private void SelectSpan(ITrackingSpan trackingSpan)
    {
        SnapshotSpan span = trackingSpan.GetSpan(this.GetTextView().TextBuffer.CurrentSnapshot);
        if (span.IsEmpty)
        {
            DebugLog.LogMessage("Empty snapshot span");
            return;
        }
        ITextViewLine endLine = this.GetTextView().GetTextViewLineContainingBufferPosition(span.End);
        TextBounds endBounds = endLine.GetCharacterBounds(endLine.End);
        this.editorOperations.MoveCaret(endLine, endBounds.Right, false);
        ITextViewLine startLine = this.GetTextView().GetTextViewLineContainingBufferPosition(span.Start);
        this.editorOperations.MoveCaret(startLine, 0d, true);
    }
    #endregion

    public override void ClearAdornments()
    {

        // Posted, so it runs after layer work already queued at Render priority; items keep their
        // views in _elementImages, and the next placement reuses them.
        this.GetDispatcher().BeginInvoke(DispatcherPriority.Render, (Action)(() =>
        {
            this.ClearClassImages();
        }));
        base.ClearAdornments();
    }

    public override void OnSpanChanged(SnapshotSpan span)
    {
        if (!this.showElimages)
            return;

        if (this._elementImages.Count > 0)
        {
            ITextBuffer visualBuffer = null;

            try
            {
                // If the visual buffer cannot be read, no item maps to it and nothing is redrawn,
                // though empty items are still dropped.
                visualBuffer = this.GetTextView().TextViewModel.VisualBuffer;
            }
            catch
            {
            }

            IBufferGraph bufferGraph = this.GetTextView().BufferGraph;          
            ITextSnapshot currentSnapshot = this.GetTextView().TextBuffer.CurrentSnapshot;
            // An empty span, such as base.AttachTagger passes, means the view's formatted span;
            // either span is translated to the current snapshot.
            SnapshotSpan translatedSpan = (span.IsEmpty ? this.GetTextView().TextViewLines.FormattedSpan : span).TranslateTo(currentSnapshot, SpanTrackingMode.EdgeInclusive);          
            List<ElementImageItem> elementImageList = new List<ElementImageItem>();
            foreach (ElementImageItem elementImage in this._elementImages)
            {
                var trackingSpan1 = elementImage.CodeElement.GetElementTrackingSpan();
                if (trackingSpan1 == null)
                    continue;
                SnapshotSpan span1 = trackingSpan1.GetSpan(currentSnapshot);
                if (!span1.IsEmpty)
                {
                    if (translatedSpan.IntersectsWith(span1))
                    {
                        NormalizedSnapshotSpanCollection spanCollection = null;
                        // Only an item whose span maps to some text in the visual buffer is
                        // redrawn; text with no part there, such as text inside a collapsed
                        // region, is skipped.
                        if (visualBuffer != null)
                            spanCollection = bufferGraph.MapUpToBuffer(span1, SpanTrackingMode.EdgeInclusive, visualBuffer);
                        if (spanCollection != null && spanCollection.Count > 0)
                            this.AdjustPositionOfAdornment(elementImage, elementImage.ElImageUI);
                    }
                }
                else
                    elementImageList.Add(elementImage);
            }
            // Items whose tracked span has shrunk to nothing are dropped here, after the loop,
            // because the list cannot change while it is enumerated.
            foreach (ElementImageItem img in elementImageList)
                this._elementImages.Remove(img);
        }
    }

    private void ClearClassImages()
    {
        try{
            // Clears the whole layer; items keep their views, so the next placement reuses them.
            this.adornmentLayer.RemoveAllAdornments();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Placement result: the one-character anchor span and canvas coordinates, with verticalOffset
    /// added to top when the icon is positioned.
    /// </summary>
    private struct ImageLayout
    {
        public SnapshotSpan span;
        public double top;
        public double left;
        public double verticalOffset;
    }
}
