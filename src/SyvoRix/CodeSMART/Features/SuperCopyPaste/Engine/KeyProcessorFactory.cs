/*
 * Attaches one NumberKeyProcessor to each document text view, ordered ahead of the standard
 * keyboard processor so it sees keystrokes first.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;

namespace SyvoRix.CodeSMART.Features.SuperCopyPaste.Engine
{
  /// <summary>
  ///   Class to export. so it is known to VSIX
  /// </summary>
  [Export(typeof(IKeyProcessorProvider))]
  [Name("CS14SuperCopyPasteKeyProcessor")]
  [Order(Before = "VisualStudioKeyboardProcessor")]
  [ContentType("text")]
  [TextViewRole(PredefinedTextViewRoles.Document)]
  internal sealed class KeyProcessorFactory : IKeyProcessorProvider
  {
    public KeyProcessor GetAssociatedProcessor(IWpfTextView e)
    {
      try
      {
        // Keying the singleton on typeof(NumberKeyProcessor) makes repeated calls for one view
        // return the same processor; any exception is logged and null returned.
        return e.Properties.GetOrCreateSingletonProperty(typeof(NumberKeyProcessor), () => new NumberKeyProcessor(e));

      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
      return null;
    }
  }
}
