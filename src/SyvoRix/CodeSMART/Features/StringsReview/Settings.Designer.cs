namespace SyvoRix.CodeSMART.Features.StringsReview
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
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int StrRev_LastScope
    {
      get
      {
        return ((int)(this["StrRev_LastScope"]));
      }
      set
      {
        this["StrRev_LastScope"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("-1000")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double StrRev_DialogX
    {
      get
      {
        return ((double)(this["StrRev_DialogX"]));
      }
      set
      {
        this["StrRev_DialogX"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("-1000")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double StrRev_DialogY
    {
      get
      {
        return ((double)(this["StrRev_DialogY"]));
      }
      set
      {
        this["StrRev_DialogY"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool StrRev_TreeScrollToSelected
    {
      get
      {
        return ((bool)(this["StrRev_TreeScrollToSelected"]));
      }
      set
      {
        this["StrRev_TreeScrollToSelected"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool StrRev_ShowContext
    {
      get
      {
        return ((bool)(this["StrRev_ShowContext"]));
      }
      set
      {
        this["StrRev_ShowContext"] = value;
      }
    }
  }
}
