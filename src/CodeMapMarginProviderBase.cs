/*
 * Holds the state of a provider for the code-map margin and builds that margin for an editor view.
 * CreateMargin returns null while the provider is suspended, when the requested dock side differs
 * from the side in the settings, or when CanCreateMargin refuses the view. Otherwise it gets or
 * creates one margin per view, stored in the view's property bag, so later calls for the same view
 * return the same margin. Suspend and Resume flip the flag that CreateMargin reads first, and any
 * exception is logged and yields null.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;

internal partial class CodeMapMarginProviderBase
{
   private SolutionEvents _solutionEvents;
   private IOutliningManager _outliningManager;
   private CodeContextKind _language;
   private bool _suspended;

   protected IOutliningManager GetOutliningManager()
   {
      return _outliningManager;
   }

   protected void SetOutliningManager(IOutliningManager value)
   {
      _outliningManager = value;
   }

   protected CodeContextKind GetLanguageKind()
   {
      return _language;
   }

   protected void SetLanguage(CodeContextKind value)
   {
      _language = value;
   }

   protected bool IsSuspended()
   {
      return _suspended;
   }

   protected void SetSuspended(bool value)
   {
      _suspended = value;
   }

   protected CodeMapMargin CreateMargin(IWpfTextViewHost textViewHost, IWpfTextViewMargin containerMargin, DockSide side, IOutliningManagerService outliningService, ITextSearchService textSearchService, ITextDocumentFactoryService documentFactory, IEditorOperationsFactoryService operationsFactory)
   {
      try
      {
         if (IsSuspended())
         {
            return null;
         }
         // The setting holds the side as an int and is compared with the cast side, so a provider
         // asked for any other side returns null and the margin appears on one side only.
         if (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Side != (int)side)
         {
            return null;
         }
         if (!CanCreateMargin(textViewHost, outliningService))
         {
            return null;
         }

         CodeMapMargin margin = null;
         try
         {
            // The string key makes the margin a singleton per view; the factory passes this
            // provider to the margin, and if creation throws, margin stays null and null is
            // returned.
            margin = textViewHost.TextView.Properties.GetOrCreateSingletonProperty("CS14CodeMapMargin",
               () => new CodeMapMargin(textViewHost, outliningService, textSearchService, documentFactory, operationsFactory, this));
         }
         catch (Exception ex)
         {
            DebugLog.LogException("Could not add CodeMapMargin singleton", ex);
         }
         return margin;
      }
      catch (Exception ex)
      {
         DebugLog.LogException(ex);
         return null;
      }
   }

   private void Suspend()
   {
      SetSuspended(true);
   }

   private void Resume()
   {
      SetSuspended(false);
   }
}
