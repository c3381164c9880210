/*
 * Supplies a mouse processor for document text views, creating at most one per view and returning
 * null when creation throws, so the failure is logged instead of reaching the editor.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Utilities;

namespace SyvoRix.CodeSMART.Features.SelPopup.Engine
{
  [Export(typeof(IMouseProcessorProvider))]
  [Name("SelectionPopup")]
  [Order(After = "WordSelection")]
  [TextViewRole(PredefinedTextViewRoles.Document)]
  [ContentType("text")]
  internal sealed class MouseProcessorProvider : IMouseProcessorProvider
  {
    public IMouseProcessor GetAssociatedProcessor(IWpfTextView e)
    {
      try
      {
        // The singleton is keyed on the created object's type, so later calls for the same view
        // return the tracker first built on that view's visual element.
        return e.Properties.GetOrCreateSingletonProperty(() => MouseClickTracker.Create(e.VisualElement));
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
      return null;
    }
  }
}
