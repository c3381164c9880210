using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;

/// <summary>
/// Sets the font sizes of the rich-comment classifications of one text view from the XComments
/// size percentages, relative to the view's default font size. Its font size event tells the
/// owner that the view has closed.
/// </summary>
internal sealed class ClassificationFontSizer
{
	/// <summary>
	/// Classification type name and the size setting (without its "XC_" prefix) it follows.
	/// </summary>
	private static readonly KeyValuePair<string, string>[] SizedTypes = new KeyValuePair<string, string>[]
	{
		new KeyValuePair<string, string>("CodeSMART.CommentXLClassifType", FontSizePercentages.PercentXlName()),
		new KeyValuePair<string, string>("CodeSMART.CommentImportantXLClassifType", FontSizePercentages.PercentXlName()),
		new KeyValuePair<string, string>("CodeSMART.CommentQuestionXLClassifType", FontSizePercentages.PercentXlName()),
		new KeyValuePair<string, string>("CodeSMART.CommentXXLClassifType", FontSizePercentages.PercentXxlName()),
		new KeyValuePair<string, string>("CodeSMART.CommentImportantXXLClassifType", FontSizePercentages.PercentXxlName()),
		new KeyValuePair<string, string>("CodeSMART.CommentQuestionXXLClassifType", FontSizePercentages.PercentXxlName()),
		new KeyValuePair<string, string>("CodeSMART.CommentXSClassifType", FontSizePercentages.PercentXsName()),
		new KeyValuePair<string, string>("CodeSMART.CommentXXSClassifType", FontSizePercentages.PercentXxsName()),
		new KeyValuePair<string, string>("CodeSMART.MarkdownH1ClassifType", FontSizePercentages.PercentH1Name()),
		new KeyValuePair<string, string>("CodeSMART.MarkdownH2ClassifType", FontSizePercentages.PercentH2Name()),
		new KeyValuePair<string, string>("CodeSMART.MarkdownH3ClassifType", FontSizePercentages.PercentH3Name()),
		new KeyValuePair<string, string>("CodeSMART.MarkdownH4ClassifType", FontSizePercentages.PercentH4Name()),
		new KeyValuePair<string, string>("CodeSMART.MarkdownH5ClassifType", FontSizePercentages.PercentH5Name()),
		new KeyValuePair<string, string>("CodeSMART.MarkdownH6ClassifType", FontSizePercentages.PercentH6Name()),
	};

	private IWpfTextView view;
	private IClassificationTypeRegistryService registry;
	private EventHandler fontSizeChanged;

	public ClassificationFontSizer(IWpfTextView textView, IClassificationTypeRegistryService classificationRegistry)
	{
		view = textView;
		registry = classificationRegistry;
		view.Closed += OnViewClosed;
		Refresh();
	}

	/// <summary>
	/// Raised once, when the view closes.
	/// </summary>
	public void AddFontSizeChanged(EventHandler handler)
	{
		fontSizeChanged += handler;
	}

	/// <summary>
	/// Applies the current percentages to every sized classification of the view. The base size is
	/// the view's default text size; a type the registry doesn't know is skipped.
	/// </summary>
	public void Refresh()
	{
		try
		{
			if (view.IsClosed)
			{
				return;
			}
			ClassificationFormatCache cache = PackageServices.GetFormatCache();
			IClassificationFormatMap formatMap = cache.GetFormatMap(view);
			if (formatMap == null)
			{
				return;
			}
			FontSizePercentages.SetBaseFontSize((int)Math.Round(formatMap.DefaultTextProperties.FontRenderingEmSize));
			cache.BeginBatch(view);
			try
			{
				foreach (KeyValuePair<string, string> sizedType in SizedTypes)
				{
					IClassificationType classificationType = registry.GetClassificationType(sizedType.Key);
					if (classificationType == null)
					{
						continue;
					}
					TextFormattingRunProperties properties = formatMap.GetTextProperties(classificationType);
					formatMap.SetTextProperties(classificationType, properties.SetFontRenderingEmSize(FontSizePercentages.GetScaledFontSize(sizedType.Value)));
				}
			}
			finally
			{
				cache.EndBatch(view);
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	private void OnViewClosed(object sender, EventArgs e)
	{
		try
		{
			view.Closed -= OnViewClosed;
			PackageServices.GetFormatCache().RemoveView(view);
			EventHandler handler = fontSizeChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}
}
