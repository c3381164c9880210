/*
 * MEF export that attaches one CodeMapMouseProcessor to each document text view with code content,
 * ordered after word selection. The processor is cached in the view's property bag, and failures
 * are logged and yield null.
 */
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [Export(typeof(IMouseProcessorProvider))]
  [ContentType("code")]
  [Order(After = "WordSelection")]
  [TextViewRole(PredefinedTextViewRoles.Document)]
  [Name("CS14CodeMapMouseProcessor")]
  internal sealed class MouseProcessorProvider : IMouseProcessorProvider {
    public MouseProcessorProvider() {
    }

    IMouseProcessor IMouseProcessorProvider.GetAssociatedProcessor(IWpfTextView e) {
      try {
        // This overload keys the property by the processor type, so every later call for this view
        // reuses the first processor.
        return e.Properties.GetOrCreateSingletonProperty(() => new CodeMapMouseProcessor(e));
      } catch (Exception exception) {
        DebugLog.LogException(exception);
        return null;
      }
    }
  }
}
