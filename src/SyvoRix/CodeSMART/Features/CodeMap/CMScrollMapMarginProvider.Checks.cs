using System;
using Microsoft.VisualStudio.Text.Editor;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	internal sealed partial class CMScrollMapMarginProvider {
		/// <summary>
		/// The code map's scroll map marks the history of the code map, so it is shown where the
		/// code map is (a C# or VB view the code map is enabled for and whose file is not
		/// excluded) and only while history is added to the scroll map.
		/// </summary>
		private bool IsMarginVisible(IWpfTextViewHost wpfTextViewHost) {
			try {
				Settings settings = Settings.Default;
				if (!settings.CM_AddToScrollMapHistory) {
					return false;
				}

				string contentType = wpfTextViewHost.TextView.TextBuffer.ContentType.TypeName;
				bool enabled = string.Equals(contentType, "CSharp", StringComparison.OrdinalIgnoreCase) ? settings.CM_EnabledInCS
					: string.Equals(contentType, "Basic", StringComparison.OrdinalIgnoreCase) && settings.CM_EnabledInVB;
				return enabled && !FileNameFilter.IsFileExcluded(wpfTextViewHost, settings.CM_Exclusions);
			} catch (Exception ex) {
				DebugLog.LogException(ex);
				return false;
			}
		}
	}
}
