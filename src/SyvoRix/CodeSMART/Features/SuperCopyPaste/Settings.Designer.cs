namespace SyvoRix.CodeSMART.Features.SuperCopyPaste
{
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
    public bool SCP_ShowAtCopy
    {
      get
      {
        return ((bool)(this["SCP_ShowAtCopy"]));
      }
      set
      {
        this["SCP_ShowAtCopy"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SCP_ShowHistoryExpandedAtCopy
    {
      get
      {
        return ((bool)(this["SCP_ShowHistoryExpandedAtCopy"]));
      }
      set
      {
        this["SCP_ShowHistoryExpandedAtCopy"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SCP_ShowHistoryExpandedAtPaste
    {
      get
      {
        return ((bool)(this["SCP_ShowHistoryExpandedAtPaste"]));
      }
      set
      {
        this["SCP_ShowHistoryExpandedAtPaste"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SCP_Enabled
    {
      get
      {
        return ((bool)(this["SCP_Enabled"]));
      }
      set
      {
        this["SCP_Enabled"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SCP_UpdateCurrentBufferWIthLastHistory
    {
      get
      {
        return ((bool)(this["SCP_UpdateCurrentBufferWIthLastHistory"]));
      }
      set
      {
        this["SCP_UpdateCurrentBufferWIthLastHistory"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("85")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SCP_ScaleDownFactor
    {
      get
      {
        return ((int)(this["SCP_ScaleDownFactor"]));
      }
      set
      {
        this["SCP_ScaleDownFactor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("60")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SCP_Opacity
    {
      get
      {
        return ((int)(this["SCP_Opacity"]));
      }
      set
      {
        this["SCP_Opacity"] = value;
      }
    }
  }
}
