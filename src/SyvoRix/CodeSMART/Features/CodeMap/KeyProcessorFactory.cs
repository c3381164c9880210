/*
 * MEF export that gives each document text view one ModifierKeyProcessor, ordered before the
 * Visual Studio keyboard processor so it sees keys first. The instance lives in the view's
 * property bag, and any exception is logged and turned into a null processor.
 */
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;

namespace SyvoRix.CodeSMART.Features.CodeMap {
  [Export(typeof(IKeyProcessorProvider))]
  [TextViewRole(PredefinedTextViewRoles.Document)]
  [ContentType("text")]
  [Order(Before = "VisualStudioKeyboardProcessor")]
  [Name("CS14CodeMapKeyProcessor")]
  internal sealed class KeyProcessorFactory : IKeyProcessorProvider {
    public KeyProcessorFactory() {
    }

    public KeyProcessor GetAssociatedProcessor(IWpfTextView e) {
      try {
        // Keying the property by typeof(ModifierKeyProcessor) makes repeated calls for the same
        // view return the same instance instead of creating a new one.
        return e.Properties.GetOrCreateSingletonProperty(typeof(ModifierKeyProcessor), () => new ModifierKeyProcessor());
      } catch (Exception exception) {
        DebugLog.LogException(exception);
        return null;
      }
    }
  }
}
