namespace SyvoRix.CodeSMART.Features.XComments
{
  /// <summary>
  /// Rich comment settings: line styles and sizes, word formatting, task comments, separator lines and marker hiding.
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
    public bool XC_Important
    {
      get
      {
        return ((bool)(this["XC_Important"]));
      }
      set
      {
        this["XC_Important"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_Question
    {
      get
      {
        return ((bool)(this["XC_Question"]));
      }
      set
      {
        this["XC_Question"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_Removed
    {
      get
      {
        return ((bool)(this["XC_Removed"]));
      }
      set
      {
        this["XC_Removed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_XL
    {
      get
      {
        return ((bool)(this["XC_XL"]));
      }
      set
      {
        this["XC_XL"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_XXL
    {
      get
      {
        return ((bool)(this["XC_XXL"]));
      }
      set
      {
        this["XC_XXL"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_XS
    {
      get
      {
        return ((bool)(this["XC_XS"]));
      }
      set
      {
        this["XC_XS"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_XXS
    {
      get
      {
        return ((bool)(this["XC_XXS"]));
      }
      set
      {
        this["XC_XXS"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_ToDo
    {
      get
      {
        return ((bool)(this["XC_ToDo"]));
      }
      set
      {
        this["XC_ToDo"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_Hack
    {
      get
      {
        return ((bool)(this["XC_Hack"]));
      }
      set
      {
        this["XC_Hack"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_Undone
    {
      get
      {
        return ((bool)(this["XC_Undone"]));
      }
      set
      {
        this["XC_Undone"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_MkHeader
    {
      get
      {
        return ((bool)(this["XC_MkHeader"]));
      }
      set
      {
        this["XC_MkHeader"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_MkItalic
    {
      get
      {
        return ((bool)(this["XC_MkItalic"]));
      }
      set
      {
        this["XC_MkItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_MkBold
    {
      get
      {
        return ((bool)(this["XC_MkBold"]));
      }
      set
      {
        this["XC_MkBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_MkRemoved
    {
      get
      {
        return ((bool)(this["XC_MkRemoved"]));
      }
      set
      {
        this["XC_MkRemoved"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_MkUnderline
    {
      get
      {
        return ((bool)(this["XC_MkUnderline"]));
      }
      set
      {
        this["XC_MkUnderline"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_HorzLine1
    {
      get
      {
        return ((bool)(this["XC_HorzLine1"]));
      }
      set
      {
        this["XC_HorzLine1"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_HorzLine2
    {
      get
      {
        return ((bool)(this["XC_HorzLine2"]));
      }
      set
      {
        this["XC_HorzLine2"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_HorzLine3
    {
      get
      {
        return ((bool)(this["XC_HorzLine3"]));
      }
      set
      {
        this["XC_HorzLine3"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_HideMarkers
    {
      get
      {
        return ((bool)(this["XC_HideMarkers"]));
      }
      set
      {
        this["XC_HideMarkers"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_AlsoHideCommentTokenForHeaderEtcLines
    {
      get
      {
        return ((bool)(this["XC_AlsoHideCommentTokenForHeaderEtcLines"]));
      }
      set
      {
        this["XC_AlsoHideCommentTokenForHeaderEtcLines"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool XC_AlsoHideCommentTokenForSeparatorLines
    {
      get
      {
        return ((bool)(this["XC_AlsoHideCommentTokenForSeparatorLines"]));
      }
      set
      {
        this["XC_AlsoHideCommentTokenForSeparatorLines"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("150")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentXL
    {
      get
      {
        return ((int)(this["XC_PercentXL"]));
      }
      set
      {
        this["XC_PercentXL"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("200")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentXXL
    {
      get
      {
        return ((int)(this["XC_PercentXXL"]));
      }
      set
      {
        this["XC_PercentXXL"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("90")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentXS
    {
      get
      {
        return ((int)(this["XC_PercentXS"]));
      }
      set
      {
        this["XC_PercentXS"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("75")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentXXS
    {
      get
      {
        return ((int)(this["XC_PercentXXS"]));
      }
      set
      {
        this["XC_PercentXXS"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("200")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentH1
    {
      get
      {
        return ((int)(this["XC_PercentH1"]));
      }
      set
      {
        this["XC_PercentH1"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("175")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentH2
    {
      get
      {
        return ((int)(this["XC_PercentH2"]));
      }
      set
      {
        this["XC_PercentH2"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("150")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentH3
    {
      get
      {
        return ((int)(this["XC_PercentH3"]));
      }
      set
      {
        this["XC_PercentH3"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("130")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentH4
    {
      get
      {
        return ((int)(this["XC_PercentH4"]));
      }
      set
      {
        this["XC_PercentH4"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("115")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentH5
    {
      get
      {
        return ((int)(this["XC_PercentH5"]));
      }
      set
      {
        this["XC_PercentH5"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("100")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int XC_PercentH6
    {
      get
      {
        return ((int)(this["XC_PercentH6"]));
      }
      set
      {
        this["XC_PercentH6"] = value;
      }
    }
  }
}
