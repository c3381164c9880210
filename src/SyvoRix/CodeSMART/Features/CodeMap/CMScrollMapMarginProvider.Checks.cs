using System;
using Microsoft.VisualStudio.Text.Editor;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	internal sealed partial class CMScrollMapMarginProvider {
		/// <summary>
		/// The code map's scroll map marks the history of the code map, so it is shown in the views
		/// that have a code map and only while history is added to the scroll map.
		/// </summary>
		private bool IsMarginVisible(IWpfTextViewHost wpfTextViewHost) {
			try {
				CodeContextKind language;
				return Settings.Default.CM_AddToScrollMapHistory && CodeMapMarginProviderBase.IsCodeMapView(wpfTextViewHost, out language);
			} catch (Exception ex) {
				DebugLog.LogException(ex);
				return false;
			}
		}
	}
}
