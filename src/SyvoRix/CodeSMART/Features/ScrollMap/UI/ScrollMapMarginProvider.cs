using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Utilities;

namespace SyvoRix.CodeSMART.Features.ScrollMap.UI
{
  #region ScrollMapMarginProvider

  /// <summary>
  ///   Export an IWpfTextViewMarginProvider, which returns an instance of the margin for the editor to use.
  /// </summary>
  [Export(typeof(IWpfTextViewMarginProvider))]
  [Name("CS14ScrollMapMargin")]
  [Order(Before = PredefinedMarginNames.VerticalScrollBar)]
  [MarginContainer(PredefinedMarginNames.VerticalScrollBarContainer)]
  [ContentType("text")]
  [TextViewRole(PredefinedTextViewRoles.Document)]
  internal sealed class ScrollMapMarginProvider : IWpfTextViewMarginProvider
  {
    /// <summary>
    ///   Construct a margin for the given ITextView.
    /// </summary>
    /// <param name="textViewHost">The ITextViewHost object providing a host for the text view.</param>
    /// <param name="marginContainer">The object that will act as the container for the new margin.</param>
    /// <returns>The constructed ScrollMapMargin.</returns>
    public IWpfTextViewMargin CreateMargin(IWpfTextViewHost textViewHost, IWpfTextViewMargin marginContainer)
    {
      // Any failure while qualifying the view or building the margin is logged and yields null, so
      // the editor simply shows no margin.
      try
      {
        // quick qualification of the language

        var language = string.Empty;
        try
        {
          // A failed lookup leaves the language empty; an empty name is in neither list here, so
          // no margin is created.
          language = textViewHost.TextView.TextBuffer.ContentType.TypeName;
        }
        catch
        {
        }
        if ((!SupportedLanguages.SupportedLanguageNames.Contains(language)) &&
          (!extraLanguages.Contains(language)))
        {
          DebugLog.LogFormat("Language '{0}' not supported by ScrollMap", new object[] { language });
          // Returning null tells the editor this view gets no margin.
          return null;
        }

        IOutliningManager outliningManager = null;
        try
        {
          // The margin is still built without outlining when the manager cannot be obtained; it
          // then receives null.
          outliningManager = outliningManagerService.GetOutliningManager(textViewHost.TextView);
        }
        catch
        {
        }

        // The property key keeps one margin per view, so a repeated request for the same view
        // returns the existing instance.
        return textViewHost.TextView.Properties.GetOrCreateSingletonProperty("CS14ScrollMap877", () => new MarkerScrollMapMargin(textViewHost, outliningManager));
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
      return null;
    }

    [Import]
    private IOutliningManagerService outliningManagerService;
    /// <summary>
    /// These content types get the margin in addition to the shared supported-language list.
    /// </summary>
    private List<string> extraLanguages = new List<string>
    {
      "XAML",
      "XML",
      "HTML",
      "HTMLXProjection",
      "plaintext",
      "C/C++",
      "projection"
    };
  }
  #endregion ScrollMapMarginProvider
}
