/*
 * Walks a Visual Basic syntax tree and builds TrackedSpanNode objects for #Region blocks. Each
 * #Region starts a node under the currently open region, or in the top-level list when none is
 * open, and is also added to a flat list; each #End Region sets the open region's end position and
 * returns to its parent.
 */
using System;
using System.Collections.Generic;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

using Microsoft.VisualStudio.Text;

/// <summary>
/// Manage region outlines.
/// </summary>
internal sealed class RegionDirectiveWalker :
   VisualBasicSyntaxWalker
{
  private List<TrackedSpanNode> _wb_Regions;
  private List<TrackedSpanNode> _lm_Regions;
  private TrackedSpanNode _activeRegon;
  private Microsoft.VisualStudio.Text.ITextSnapshot _different_snapshot;

  /// <summary>
  /// StructuredTrivia depth lets the walker reach directive trivia at all.
  /// </summary>
  public RegionDirectiveWalker(List<TrackedSpanNode> reg_top, List<TrackedSpanNode> _saveGlobal,
    Microsoft.VisualStudio.Text.ITextSnapshot different_snapshot)
    : base(Microsoft.CodeAnalysis.SyntaxWalkerDepth.StructuredTrivia)
  {
    _wb_Regions = reg_top;
    _lm_Regions = _saveGlobal;
    _different_snapshot = different_snapshot;
  }

  public override void VisitRegionDirectiveTrivia(
    RegionDirectiveTriviaSyntax context)
  {
    try
    {
      // The quotes around the name are trimmed, so "Setup" becomes Setup.
      var _previousName = context.Name.Text.TrimStart('"').TrimEnd('"');
      Microsoft.VisualStudio.Text.Span _previousSpan = SpanExtensions.ToSpan(context.Name.FullSpan);
      int _spanStart = context.FullSpan.Start; //actual outline begin

      var newSteer = new TrackedSpanNode(
                                            _previousName,
                                            _previousSpan,
                                            _spanStart,
                                            _different_snapshot);

      var lnSteer = (_activeRegon == null ? _wb_Regions : _activeRegon.GetChildren());
      newSteer.SetParent(_activeRegon);

      lnSteer.Add(newSteer);
      _lm_Regions.Add(newSteer);
      _activeRegon = newSteer;
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
    base.VisitRegionDirectiveTrivia(context);
  }

  public override void VisitEndRegionDirectiveTrivia(
    EndRegionDirectiveTriviaSyntax context)
  {
    try
    {
      // An #End Region with no open region is ignored; the end position is where the Region
      // keyword of #End Region ends.
      if (_activeRegon != null)
      {
        _activeRegon.SetEndPosition(context.RegionKeyword.Span.End);
        _activeRegon = _activeRegon.GetParent();
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
    base.VisitEndRegionDirectiveTrivia(context);
  }
}
