namespace SyvoRix.CodeSMART {
    
    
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
        public string AkFullText {
            get {
                return ((string)(this["AkFullText"]));
            }
            set {
                this["AkFullText"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long FirstUseTicks {
            get {
                return ((long)(this["FirstUseTicks"]));
            }
            set {
                this["FirstUseTicks"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CFE_TreeScrollToSelected {
            get {
                return ((bool)(this["CFE_TreeScrollToSelected"]));
            }
            set {
                this["CFE_TreeScrollToSelected"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ResultLists_TreeScrollToSelected {
            get {
                return ((bool)(this["ResultLists_TreeScrollToSelected"]));
            }
            set {
                this["ResultLists_TreeScrollToSelected"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Troubleshooting_PersistenceOff {
            get {
                return ((bool)(this["Troubleshooting_PersistenceOff"]));
            }
            set {
                this["Troubleshooting_PersistenceOff"] = value;
            }
        }
    }
}
