/*
 * Supplies outlining-region taggers through MEF for buffers whose content type is or derives from
 * 'code', limited to the names in SupportedLanguages.SupportedLanguageNames.
 */
using System;
using System.ComponentModel.Composition;
using SyvoRix.CodeSMART.Features.ProFind;
using EnvDTE;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Projection;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Utilities;
using SyvoRix.CodeSMART.Helpers;

[Export(typeof(ITaggerProvider))]
[ContentType("code")]
[TagType(typeof(IOutliningRegionTag))]
internal sealed class OutliningTaggerProvider : ITaggerProvider
{
    [Import]
    private IClassifierAggregatorService aggregator;

    public ITagger<T> CreateTagger<T>(ITextBuffer buffer) where T : ITag
    {
        string fileExtension = string.Empty;
        try
        {
            // The content type name is what gets compared; if reading it throws, the failure is
            // logged and the empty name is checked instead.
            fileExtension = buffer.ContentType.TypeName;
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
        if (!SupportedLanguages.SupportedLanguageNames.Contains(fileExtension))
            return null;

        // Projection buffers, which map text from other buffers, get no tagger.
        if (buffer is IProjectionBuffer)
            return null;

        aggregator.GetClassifier(buffer);

        // One OutliningTagger is created per buffer and stored in its property bag, so later
        // requests for the same buffer reuse it.
        return buffer.Properties.GetOrCreateSingletonProperty<ITagger<T>>(() => new OutliningTagger(buffer) as ITagger<T>);
    }
}
