using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Outlining;

/// <summary>
/// The drawing pass of the code flow lines and the matching of a clicked section to its outlining
/// region.
/// </summary>
internal sealed partial class BranchLineLayer
{
    /// <summary>
    /// Width of the invisible line laid over each drawn line, so a 1 unit line is easy to point at.
    /// </summary>
    private const double HitLineThickness = 7d;

    //-----------------------------------------------------------------------//

    /// <summary>
    /// Orders anchors top to bottom, and left to right on the same line.
    /// </summary>
    private static int CompareAnchors(SearchRequest first, SearchRequest second)
    {
        int byY = first.GetPosition().Y.CompareTo(second.GetPosition().Y);
        return byY != 0 ? byY : first.GetPosition().X.CompareTo(second.GetPosition().X);
    }

    //-----------------------------------------------------------------------//

    /// <summary>
    /// Splits the drawn blocks by the caret: caretNodes holds the innermost block holding the caret,
    /// caretOuterNodes the blocks around it and caretInnerNodes the blocks nested in it.
    /// </summary>
    private void ClassifyByCaret(List<CodeMapNode> nodes, ITextSnapshot snapshot)
    {
        SnapshotPoint caretPoint;
        try
        {
            caretPoint = caret.Position.BufferPosition.TranslateTo(snapshot, PointTrackingMode.Positive);
        }
        catch
        {
            return;
        }

        List<CodeMapNode> holding = nodes.FindAll(n => n.GetSpan().Start <= caretPoint && caretPoint <= n.GetSpan().End);
        if (holding.Count == 0)
        {
            return;
        }
        CodeMapNode innermost = holding[0];
        foreach (CodeMapNode node in holding)
        {
            if (node.GetSpan().Length < innermost.GetSpan().Length)
            {
                innermost = node;
            }
        }
        caretNodes.Add(innermost);
        foreach (CodeMapNode node in holding)
        {
            if (node != innermost)
            {
                caretOuterNodes.Add(node);
            }
        }
        foreach (CodeMapNode node in nodes)
        {
            if (node != innermost && !holding.Contains(node) && innermost.GetSpan().Contains(node.GetSpan()))
            {
                caretInnerNodes.Add(node);
            }
        }
    }

    //-----------------------------------------------------------------------//

    /// <summary>
    /// Draws one block: its vertical line, the short connectors to each visible anchor, the
    /// vertical label beside the line and, for a block that starts above the view, a label at the
    /// top of the view.
    /// </summary>
    private void DrawNode(CodeMapNode node, RenderState state)
    {
        HighlightNode style = node.GetStyle();
        bool emphasized = style.GetIsExpanded();
        SolidColorBrush brush;
        if (!branchBrushes.TryGetValue(node.GetOwner(), out brush))
        {
            brush = defaultBrush;
        }
        DoubleCollection dashes;
        branchDashes.TryGetValue(node.GetOwner(), out dashes);
        double thickness = emphasized ? superEmphasisThickness : 1;

        Line connector = new Line();
        connector.X1 = connector.X2 = node.GetPositionX();
        connector.Y1 = node.GetPositionY();
        connector.Y2 = node.GetHeight();
        connector.Stroke = brush;
        connector.StrokeThickness = thickness;
        connector.StrokeDashArray = emphasized ? null : dashes;
        connector.IsHitTestVisible = false;
        node.SetConnector(connector);
        ownerCanvas.Children.Add(connector);

        foreach (SearchRequest entry in node.GetEntries())
        {
            if (entry.IsHidden() || entry.GetPosition().X <= connector.X1)
            {
                continue;
            }
            Line connectorLine = new Line();
            connectorLine.X1 = connector.X1 - (emphasized ? 1 : 0);
            connectorLine.X2 = entry.GetPosition().X;
            connectorLine.Y1 = connectorLine.Y2 = entry.GetPosition().Y;
            connectorLine.Stroke = brush;
            connectorLine.StrokeThickness = thickness;
            connectorLine.StrokeDashArray = connectorLine.X2 - connectorLine.X1 > 4 && !emphasized ? shortDashes : null;
            connectorLine.IsHitTestVisible = false;
            node.GetConnectorLines().Add(connectorLine);
            ownerCanvas.Children.Add(connectorLine);
        }

        Line hitLine = new Line();
        hitLine.X1 = hitLine.X2 = connector.X1;
        hitLine.Y1 = connector.Y1;
        hitLine.Y2 = connector.Y2;
        hitLine.Stroke = transparentBrush;
        hitLine.StrokeThickness = HitLineThickness;
        hitLine.Tag = node;
        hitLine.Cursor = collapserEnabled ? Cursors.Hand : Cursors.Arrow;
        hitLine.ToolTip = new ToolTip { Content = node.Text + state.LabelText };
        hitLine.MouseEnter += OnLineMouseEnter;
        hitLine.MouseLeave += OnLineMouseLeave;
        hitLine.MouseMove += OnLineMouseMove;
        hitLine.MouseLeftButtonDown += OnLineMouseDown;
        ownerCanvas.Children.Add(hitLine);

        if (string.IsNullOrEmpty(node.Text))
        {
            return;
        }

        TextBlock label = CreateLabel(node.Text, emphasized ? state.BoldTypeface : state.ItalicTypeface, lineHeight * 0.7, brush, state.LabelMaxWidth);
        // Rotated a quarter turn, the label runs upwards beside the line, centred on it; a block
        // too short for the label gets none.
        if (connector.Y2 - connector.Y1 > label.DesiredSize.Width + lineHeight)
        {
            label.RenderTransform = verticalLabelTransform;
            Canvas.SetLeft(label, connector.X1 - label.DesiredSize.Height - 1);
            Canvas.SetTop(label, (connector.Y1 + connector.Y2) / 2 + label.DesiredSize.Width / 2);
            node.SetLabel(label);
            ownerCanvas.Children.Add(label);
        }

        if (topOfViewLabels && connector.Y1 < GetTextView().ViewportTop && connector.Y2 > GetTextView().ViewportTop + lineHeight)
        {
            TextBlock topLabel = CreateLabel(node.Text, state.ItalicTypeface, topOfViewLabelsFontSize, brush, state.LabelMaxWidth);
            topLabel.Opacity = labelOpacity;
            Canvas.SetLeft(topLabel, connector.X1 + 2);
            Canvas.SetTop(topLabel, 0d);
            viewportCanvas.Children.Add(topLabel);
        }
    }

    //-----------------------------------------------------------------------//

    /// <summary>
    /// Gives a newly collected block the outlining region made by an earlier click on one of its
    /// sections, so a second click toggles that region instead of storing the section again.
    /// </summary>
    private void ReattachCollapsible(CodeMapNode node)
    {
        foreach (SearchRequest entry in node.GetEntries())
        {
            CollapseTarget target = new CollapseTarget();
            target.Owner = this;
            target.Anchor = entry;
            ICollapsible region = trackedCollapsibles.Find(target.IsMatch);
            if (region != null)
            {
                node.SetCollapsible(region);
                return;
            }
        }
    }

    //-----------------------------------------------------------------------//

    private TextBlock CreateLabel(string text, Typeface typeface, double fontSize, SolidColorBrush brush, double maxWidth)
    {
        TextBlock label = new TextBlock();
        label.Text = text;
        label.FontFamily = typeface.FontFamily;
        label.FontStyle = typeface.Style;
        label.FontWeight = typeface.Weight;
        label.FontSize = fontSize;
        label.Foreground = grayLabels ? Brushes.Gray : brush;
        label.MaxWidth = maxWidth;
        label.TextTrimming = TextTrimming.CharacterEllipsis;
        label.IsHitTestVisible = false;
        label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        return label;
    }

    //-----------------------------------------------------------------------//

    private sealed partial class RenderState
    {
        /// <summary>
        /// Runs on the UI thread: collects the blocks of the visible top-level elements, replaces
        /// everything drawn before, then sets the opacity of each block by its place to the caret.
        /// </summary>
        public void Render()
        {
            try
            {
                if (Owner.GetTextView().IsClosed)
                {
                    return;
                }
                Owner.ClearCanvases();
                Owner.SetCachedScrollOffset(Owner.GetTextView().ViewportTop);
                if (Segments == null)
                {
                    return;
                }

                List<CodeMapNode> nodes = new List<CodeMapNode>();
                foreach (CodeModelElement segment in Segments)
                {
                    IEventDeclaration owner = segment as IEventDeclaration;
                    if (owner != null)
                    {
                        Owner.CollectNodes(owner, VisibleSpan, FirstLine, LastLine, ref nodes);
                    }
                }

                Owner.ClassifyByCaret(nodes, VisibleSpan.Snapshot);
                foreach (CodeMapNode node in nodes)
                {
                    Owner.ReattachCollapsible(node);
                    Owner.DrawNode(node, this);
                    bool propagated = (Owner.caretOuterNodes.Contains(node) || Owner.caretInnerNodes.Contains(node)) && Owner.caretEmphasisPropagation;
                    bool emphasized = node.GetStyle().GetIsExpanded();
                    Owner.SetNodeOpacity(node, emphasized || propagated ? 1d : Owner.dimmedOpacity, emphasized || propagated ? 1d : Owner.labelOpacity);
                }
                Owner.ApplyEmphasis(Owner.caretNodes);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
    }

    //-----------------------------------------------------------------------//

    private sealed partial class CollapseTarget
    {
        /// <summary>
        /// True for the region the collapser tagger made for this anchor: same extent and the
        /// anchor's text as its collapsed form.
        /// </summary>
        public bool IsMatch(ICollapsible region)
        {
            if (region == null || region.Extent == null)
            {
                return false;
            }
            SnapshotSpan extent;
            try
            {
                extent = region.Extent.GetSpan(region.Extent.TextBuffer.CurrentSnapshot);
            }
            catch (ObjectDisposedException)
            {
                // A region the outlining manager has dropped.
                return false;
            }
            SnapshotSpan anchorSpan = Anchor.GetSpan().TranslateTo(extent.Snapshot, SpanTrackingMode.EdgeExclusive);
            return extent == anchorSpan && Equals(region.CollapsedForm, Anchor.GetText());
        }
    }
}
