namespace SyvoRix.CodeSMART.Features.Stats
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
    public int Stats_LastScope
    {
      get
      {
        return ((int)(this["Stats_LastScope"]));
      }
      set
      {
        this["Stats_LastScope"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("-1000")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double Stats_DialogX
    {
      get
      {
        return ((double)(this["Stats_DialogX"]));
      }
      set
      {
        this["Stats_DialogX"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("-1000")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double Stats_DialogY
    {
      get
      {
        return ((double)(this["Stats_DialogY"]));
      }
      set
      {
        this["Stats_DialogY"] = value;
      }
    }
  }
}
