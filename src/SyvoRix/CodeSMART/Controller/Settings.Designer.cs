namespace SyvoRix.CodeSMART.Controller {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CTLR_LastGroupName {
            get {
                return ((string)(this["CTLR_LastGroupName"]));
            }
            set {
                this["CTLR_LastGroupName"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CTLR_LastPaneName {
            get {
                return ((string)(this["CTLR_LastPaneName"]));
            }
            set {
                this["CTLR_LastPaneName"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long CTLR_OptionsLastUpdated {
            get {
                return ((long)(this["CTLR_OptionsLastUpdated"]));
            }
            set {
                this["CTLR_OptionsLastUpdated"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long CTLR_OptionsLastViewedOrUpdated {
            get {
                return ((long)(this["CTLR_OptionsLastViewedOrUpdated"]));
            }
            set {
                this["CTLR_OptionsLastViewedOrUpdated"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("About")]
        public string CTLR_LastSubsystemName {
            get {
                return ((string)(this["CTLR_LastSubsystemName"]));
            }
            set {
                this["CTLR_LastSubsystemName"] = value;
            }
        }
    }
}
