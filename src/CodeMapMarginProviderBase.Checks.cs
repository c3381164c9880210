using System;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Outlining;

internal partial class CodeMapMarginProviderBase
{
   /// <summary>
   /// On success the document's language and the view's outlining manager are kept for the margin.
   /// </summary>
   protected bool CanCreateMargin(IWpfTextViewHost textViewHost, IOutliningManagerService outliningService)
   {
      try
      {
         CodeContextKind language;
         if (!IsCodeMapView(textViewHost, out language))
         {
            return false;
         }

         SetLanguage(language);
         SetOutliningManager(outliningService != null ? outliningService.GetOutliningManager(textViewHost.TextView) : null);
         return true;
      }
      catch (Exception ex)
      {
         DebugLog.LogException(ex);
         return false;
      }
   }

   /// <summary>
   /// A view has a code map (and the code map's history bar and scroll map) only for C# or VB text
   /// when the map is enabled for that language, the file is not excluded by name (CM_Exclusions;
   /// AssemblyInfo files always are) and the document has no more lines than
   /// CM_MaxLineCountForLoading (0 means no limit).
   /// </summary>
   internal static bool IsCodeMapView(IWpfTextViewHost textViewHost, out CodeContextKind language)
   {
      language = CodeContextKind.CSharp;
      IWpfTextView view = textViewHost.TextView;
      SyvoRix.CodeSMART.Features.CodeMap.Settings settings = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default;

      LanguageKind sourceLanguage = CodeElementSpans.GetSourceLanguage(view.TextBuffer);
      if (sourceLanguage == LanguageKind.CSharp)
      {
         if (!settings.CM_EnabledInCS)
         {
            return false;
         }
      }
      else if (sourceLanguage == LanguageKind.VisualBasic)
      {
         if (!settings.CM_EnabledInVB)
         {
            return false;
         }
         language = CodeContextKind.VB;
      }
      else
      {
         return false;
      }

      if (FileNameFilter.IsFileExcluded(textViewHost, settings.CM_Exclusions))
      {
         return false;
      }

      if (settings.CM_MaxLineCountForLoading > 0 && view.TextSnapshot.LineCount > settings.CM_MaxLineCountForLoading)
      {
         DebugLog.LogMessage("CodeMAP not loaded: the document has more lines than the configured maximum");
         return false;
      }

      return true;
   }

   /// <summary>
   /// The language found by the last successful CanCreateMargin, for the margin it lets through.
   /// </summary>
   internal CodeContextKind GetLanguage()
   {
      return GetLanguageKind();
   }
}
