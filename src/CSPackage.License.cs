using System;

namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// The licence and trial gate at start-up.
	/// </summary>
	public sealed partial class CSPackage {
		/// <summary>
		/// A valid key or a running trial turns the features on; when the check refuses (it has then
		/// shown the licence dialog) or fails, they stay off as Expired, which the taggers and
		/// commands check.
		/// </summary>
		partial void ApplyLicenseCheck() {
			try {
				PackageServices.Activation = LicenseChecker.CheckLicense() ? ActivationState.Enabled : ActivationState.Expired;
			} catch (Exception ex) {
				DebugLog.LogException("Checking the licence", ex);
			}
		}
	}
}
