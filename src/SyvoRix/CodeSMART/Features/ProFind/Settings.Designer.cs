namespace SyvoRix.CodeSMART.Features.ProFind
{
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public Settings() {
        }
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int PF_LastScope {
            get {
                return ((int)(this["PF_LastScope"]));
            }
            set {
                this["PF_LastScope"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PF_OptMatchCase {
            get {
                return ((bool)(this["PF_OptMatchCase"]));
            }
            set {
                this["PF_OptMatchCase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PF_OptWholeWords {
            get {
                return ((bool)(this["PF_OptWholeWords"]));
            }
            set {
                this["PF_OptWholeWords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PF_OptUseRegex {
            get {
                return ((bool)(this["PF_OptUseRegex"]));
            }
            set {
                this["PF_OptUseRegex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1000")]
        public double PF_DialogX {
            get {
                return ((double)(this["PF_DialogX"]));
            }
            set {
                this["PF_DialogX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1000")]
        public double PF_DialogY {
            get {
                return ((double)(this["PF_DialogY"]));
            }
            set {
                this["PF_DialogY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_FindTextHistory {
            get {
                return ((string)(this["PF_FindTextHistory"]));
            }
            set {
                this["PF_FindTextHistory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions1 {
            get {
                return ((string)(this["PF_ResultsExclusions1"]));
            }
            set {
                this["PF_ResultsExclusions1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions2 {
            get {
                return ((string)(this["PF_ResultsExclusions2"]));
            }
            set {
                this["PF_ResultsExclusions2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions3 {
            get {
                return ((string)(this["PF_ResultsExclusions3"]));
            }
            set {
                this["PF_ResultsExclusions3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions4 {
            get {
                return ((string)(this["PF_ResultsExclusions4"]));
            }
            set {
                this["PF_ResultsExclusions4"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions5 {
            get {
                return ((string)(this["PF_ResultsExclusions5"]));
            }
            set {
                this["PF_ResultsExclusions5"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PF_ShowContext {
            get {
                return ((bool)(this["PF_ShowContext"]));
            }
            set {
                this["PF_ShowContext"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PF_OptSkipComments {
            get {
                return ((bool)(this["PF_OptSkipComments"]));
            }
            set {
                this["PF_OptSkipComments"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PF_OptSkipStrings {
            get {
                return ((bool)(this["PF_OptSkipStrings"]));
            }
            set {
                this["PF_OptSkipStrings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PF_OptOnlyStrings {
            get {
                return ((bool)(this["PF_OptOnlyStrings"]));
            }
            set {
                this["PF_OptOnlyStrings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ReplaceTextHistory {
            get {
                return ((string)(this["PF_ReplaceTextHistory"]));
            }
            set {
                this["PF_ReplaceTextHistory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PF_OptAutoNextTab {
            get {
                return ((bool)(this["PF_OptAutoNextTab"]));
            }
            set {
                this["PF_OptAutoNextTab"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int PF_MaxTabCount {
            get {
                return ((int)(this["PF_MaxTabCount"]));
            }
            set {
                this["PF_MaxTabCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions6 {
            get {
                return ((string)(this["PF_ResultsExclusions6"]));
            }
            set {
                this["PF_ResultsExclusions6"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions7 {
            get {
                return ((string)(this["PF_ResultsExclusions7"]));
            }
            set {
                this["PF_ResultsExclusions7"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions8 {
            get {
                return ((string)(this["PF_ResultsExclusions8"]));
            }
            set {
                this["PF_ResultsExclusions8"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions9 {
            get {
                return ((string)(this["PF_ResultsExclusions9"]));
            }
            set {
                this["PF_ResultsExclusions9"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsExclusions10 {
            get {
                return ((string)(this["PF_ResultsExclusions10"]));
            }
            set {
                this["PF_ResultsExclusions10"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions1 {
            get {
                return ((string)(this["PF_ResultsInclusions1"]));
            }
            set {
                this["PF_ResultsInclusions1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions2 {
            get {
                return ((string)(this["PF_ResultsInclusions2"]));
            }
            set {
                this["PF_ResultsInclusions2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions3 {
            get {
                return ((string)(this["PF_ResultsInclusions3"]));
            }
            set {
                this["PF_ResultsInclusions3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions4 {
            get {
                return ((string)(this["PF_ResultsInclusions4"]));
            }
            set {
                this["PF_ResultsInclusions4"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions5 {
            get {
                return ((string)(this["PF_ResultsInclusions5"]));
            }
            set {
                this["PF_ResultsInclusions5"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions6 {
            get {
                return ((string)(this["PF_ResultsInclusions6"]));
            }
            set {
                this["PF_ResultsInclusions6"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions7 {
            get {
                return ((string)(this["PF_ResultsInclusions7"]));
            }
            set {
                this["PF_ResultsInclusions7"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions8 {
            get {
                return ((string)(this["PF_ResultsInclusions8"]));
            }
            set {
                this["PF_ResultsInclusions8"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions9 {
            get {
                return ((string)(this["PF_ResultsInclusions9"]));
            }
            set {
                this["PF_ResultsInclusions9"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PF_ResultsInclusions10 {
            get {
                return ((string)(this["PF_ResultsInclusions10"]));
            }
            set {
                this["PF_ResultsInclusions10"] = value;
            }
        }
    }
}
