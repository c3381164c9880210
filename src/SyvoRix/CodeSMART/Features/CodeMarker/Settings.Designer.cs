namespace SyvoRix.CodeSMART.Features.CodeMarker
{
  /// <summary>
  /// Code marker settings: persistence and the selection popup.
  /// </summary>
  [System.Runtime.CompilerServices.CompilerGenerated()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
  internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    public static Settings Default
    {
      get
      {
        return defaultInstance;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool CMRKR_Persistence
    {
      get
      {
        return ((bool)(this["CMRKR_Persistence"]));
      }
      set
      {
        this["CMRKR_Persistence"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool CMRKR_ShowOnlyOnHover
    {
      get
      {
        return ((bool)(this["CMRKR_ShowOnlyOnHover"]));
      }
      set
      {
        this["CMRKR_ShowOnlyOnHover"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool CMRKR_ShowSelectionPopup
    {
      get
      {
        return ((bool)(this["CMRKR_ShowSelectionPopup"]));
      }
      set
      {
        this["CMRKR_ShowSelectionPopup"] = value;
      }
    }
  }
}
