namespace SyvoRix.CodeSMART.Features.EVE
{
  /// <summary>
  /// Editor enhancement settings: code flow lines, end-of-block details, definition-kind images, name formatting and text selection.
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
    public bool EVE_ClassNamesBold
    {
      get
      {
        return ((bool)(this["EVE_ClassNamesBold"]));
      }
      set
      {
        this["EVE_ClassNamesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ClassNamesItalic
    {
      get
      {
        return ((bool)(this["EVE_ClassNamesItalic"]));
      }
      set
      {
        this["EVE_ClassNamesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ClassNamesUserColor
    {
      get
      {
        return ((bool)(this["EVE_ClassNamesUserColor"]));
      }
      set
      {
        this["EVE_ClassNamesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("78")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_ClassNamesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_ClassNamesForeColorR_DK"]));
      }
      set
      {
        this["EVE_ClassNamesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("43")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_ClassNamesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_ClassNamesForeColorR_LT"]));
      }
      set
      {
        this["EVE_ClassNamesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("201")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_ClassNamesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_ClassNamesForeColorG_DK"]));
      }
      set
      {
        this["EVE_ClassNamesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("145")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_ClassNamesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_ClassNamesForeColorG_LT"]));
      }
      set
      {
        this["EVE_ClassNamesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("176")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_ClassNamesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_ClassNamesForeColorB_DK"]));
      }
      set
      {
        this["EVE_ClassNamesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("175")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_ClassNamesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_ClassNamesForeColorB_LT"]));
      }
      set
      {
        this["EVE_ClassNamesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ClassNamesUserSize
    {
      get
      {
        return ((bool)(this["EVE_ClassNamesUserSize"]));
      }
      set
      {
        this["EVE_ClassNamesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_ClassNamesSize
    {
      get
      {
        return ((int)(this["EVE_ClassNamesSize"]));
      }
      set
      {
        this["EVE_ClassNamesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ClassNamesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_ClassNamesUserTypeface"]));
      }
      set
      {
        this["EVE_ClassNamesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_ClassNamesTypeface
    {
      get
      {
        return ((string)(this["EVE_ClassNamesTypeface"]));
      }
      set
      {
        this["EVE_ClassNamesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CtrNamesBold
    {
      get
      {
        return ((bool)(this["EVE_CtrNamesBold"]));
      }
      set
      {
        this["EVE_CtrNamesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CtrNamesItalic
    {
      get
      {
        return ((bool)(this["EVE_CtrNamesItalic"]));
      }
      set
      {
        this["EVE_CtrNamesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CtrNamesUserColor
    {
      get
      {
        return ((bool)(this["EVE_CtrNamesUserColor"]));
      }
      set
      {
        this["EVE_CtrNamesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("78")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CtrNamesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CtrNamesForeColorR_DK"]));
      }
      set
      {
        this["EVE_CtrNamesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("43")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CtrNamesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CtrNamesForeColorR_LT"]));
      }
      set
      {
        this["EVE_CtrNamesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("201")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CtrNamesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CtrNamesForeColorG_DK"]));
      }
      set
      {
        this["EVE_CtrNamesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("145")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CtrNamesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CtrNamesForeColorG_LT"]));
      }
      set
      {
        this["EVE_CtrNamesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("176")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CtrNamesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CtrNamesForeColorB_DK"]));
      }
      set
      {
        this["EVE_CtrNamesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("175")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CtrNamesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CtrNamesForeColorB_LT"]));
      }
      set
      {
        this["EVE_CtrNamesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CtrNamesUserSize
    {
      get
      {
        return ((bool)(this["EVE_CtrNamesUserSize"]));
      }
      set
      {
        this["EVE_CtrNamesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_CtrNamesSize
    {
      get
      {
        return ((int)(this["EVE_CtrNamesSize"]));
      }
      set
      {
        this["EVE_CtrNamesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CtrNamesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_CtrNamesUserTypeface"]));
      }
      set
      {
        this["EVE_CtrNamesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_CtrNamesTypeface
    {
      get
      {
        return ((string)(this["EVE_CtrNamesTypeface"]));
      }
      set
      {
        this["EVE_CtrNamesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPrvNamesBold
    {
      get
      {
        return ((bool)(this["EVE_MethodPrvNamesBold"]));
      }
      set
      {
        this["EVE_MethodPrvNamesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPrvNamesItalic
    {
      get
      {
        return ((bool)(this["EVE_MethodPrvNamesItalic"]));
      }
      set
      {
        this["EVE_MethodPrvNamesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPrvNamesUserColor
    {
      get
      {
        return ((bool)(this["EVE_MethodPrvNamesUserColor"]));
      }
      set
      {
        this["EVE_MethodPrvNamesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("220")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPrvNamesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_MethodPrvNamesForeColorR_DK"]));
      }
      set
      {
        this["EVE_MethodPrvNamesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("116")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPrvNamesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_MethodPrvNamesForeColorR_LT"]));
      }
      set
      {
        this["EVE_MethodPrvNamesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("220")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPrvNamesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_MethodPrvNamesForeColorG_DK"]));
      }
      set
      {
        this["EVE_MethodPrvNamesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("83")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPrvNamesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_MethodPrvNamesForeColorG_LT"]));
      }
      set
      {
        this["EVE_MethodPrvNamesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("170")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPrvNamesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_MethodPrvNamesForeColorB_DK"]));
      }
      set
      {
        this["EVE_MethodPrvNamesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("31")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPrvNamesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_MethodPrvNamesForeColorB_LT"]));
      }
      set
      {
        this["EVE_MethodPrvNamesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPrvNamesUserSize
    {
      get
      {
        return ((bool)(this["EVE_MethodPrvNamesUserSize"]));
      }
      set
      {
        this["EVE_MethodPrvNamesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_MethodPrvNamesSize
    {
      get
      {
        return ((int)(this["EVE_MethodPrvNamesSize"]));
      }
      set
      {
        this["EVE_MethodPrvNamesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPrvNamesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_MethodPrvNamesUserTypeface"]));
      }
      set
      {
        this["EVE_MethodPrvNamesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_MethodPrvNamesTypeface
    {
      get
      {
        return ((string)(this["EVE_MethodPrvNamesTypeface"]));
      }
      set
      {
        this["EVE_MethodPrvNamesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPubNamesBold
    {
      get
      {
        return ((bool)(this["EVE_MethodPubNamesBold"]));
      }
      set
      {
        this["EVE_MethodPubNamesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPubNamesItalic
    {
      get
      {
        return ((bool)(this["EVE_MethodPubNamesItalic"]));
      }
      set
      {
        this["EVE_MethodPubNamesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPubNamesUserColor
    {
      get
      {
        return ((bool)(this["EVE_MethodPubNamesUserColor"]));
      }
      set
      {
        this["EVE_MethodPubNamesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("220")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPubNamesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_MethodPubNamesForeColorR_DK"]));
      }
      set
      {
        this["EVE_MethodPubNamesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("116")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPubNamesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_MethodPubNamesForeColorR_LT"]));
      }
      set
      {
        this["EVE_MethodPubNamesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("220")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPubNamesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_MethodPubNamesForeColorG_DK"]));
      }
      set
      {
        this["EVE_MethodPubNamesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("83")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPubNamesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_MethodPubNamesForeColorG_LT"]));
      }
      set
      {
        this["EVE_MethodPubNamesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("170")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPubNamesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_MethodPubNamesForeColorB_DK"]));
      }
      set
      {
        this["EVE_MethodPubNamesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("31")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_MethodPubNamesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_MethodPubNamesForeColorB_LT"]));
      }
      set
      {
        this["EVE_MethodPubNamesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPubNamesUserSize
    {
      get
      {
        return ((bool)(this["EVE_MethodPubNamesUserSize"]));
      }
      set
      {
        this["EVE_MethodPubNamesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_MethodPubNamesSize
    {
      get
      {
        return ((int)(this["EVE_MethodPubNamesSize"]));
      }
      set
      {
        this["EVE_MethodPubNamesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_MethodPubNamesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_MethodPubNamesUserTypeface"]));
      }
      set
      {
        this["EVE_MethodPubNamesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_MethodPubNamesTypeface
    {
      get
      {
        return ((string)(this["EVE_MethodPubNamesTypeface"]));
      }
      set
      {
        this["EVE_MethodPubNamesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_PropNamesBold
    {
      get
      {
        return ((bool)(this["EVE_PropNamesBold"]));
      }
      set
      {
        this["EVE_PropNamesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_PropNamesItalic
    {
      get
      {
        return ((bool)(this["EVE_PropNamesItalic"]));
      }
      set
      {
        this["EVE_PropNamesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_PropNamesUserColor
    {
      get
      {
        return ((bool)(this["EVE_PropNamesUserColor"]));
      }
      set
      {
        this["EVE_PropNamesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("156")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_PropNamesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_PropNamesForeColorR_DK"]));
      }
      set
      {
        this["EVE_PropNamesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("31")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_PropNamesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_PropNamesForeColorR_LT"]));
      }
      set
      {
        this["EVE_PropNamesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("220")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_PropNamesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_PropNamesForeColorG_DK"]));
      }
      set
      {
        this["EVE_PropNamesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("55")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_PropNamesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_PropNamesForeColorG_LT"]));
      }
      set
      {
        this["EVE_PropNamesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("254")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_PropNamesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_PropNamesForeColorB_DK"]));
      }
      set
      {
        this["EVE_PropNamesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("127")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_PropNamesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_PropNamesForeColorB_LT"]));
      }
      set
      {
        this["EVE_PropNamesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_PropNamesUserSize
    {
      get
      {
        return ((bool)(this["EVE_PropNamesUserSize"]));
      }
      set
      {
        this["EVE_PropNamesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_PropNamesSize
    {
      get
      {
        return ((int)(this["EVE_PropNamesSize"]));
      }
      set
      {
        this["EVE_PropNamesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_PropNamesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_PropNamesUserTypeface"]));
      }
      set
      {
        this["EVE_PropNamesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_PropNamesTypeface
    {
      get
      {
        return ((string)(this["EVE_PropNamesTypeface"]));
      }
      set
      {
        this["EVE_PropNamesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_RegionNamesBold
    {
      get
      {
        return ((bool)(this["EVE_RegionNamesBold"]));
      }
      set
      {
        this["EVE_RegionNamesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_RegionNamesItalic
    {
      get
      {
        return ((bool)(this["EVE_RegionNamesItalic"]));
      }
      set
      {
        this["EVE_RegionNamesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_RegionNamesUserColor
    {
      get
      {
        return ((bool)(this["EVE_RegionNamesUserColor"]));
      }
      set
      {
        this["EVE_RegionNamesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("155")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_RegionNamesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_RegionNamesForeColorR_DK"]));
      }
      set
      {
        this["EVE_RegionNamesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_RegionNamesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_RegionNamesForeColorR_LT"]));
      }
      set
      {
        this["EVE_RegionNamesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("155")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_RegionNamesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_RegionNamesForeColorG_DK"]));
      }
      set
      {
        this["EVE_RegionNamesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_RegionNamesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_RegionNamesForeColorG_LT"]));
      }
      set
      {
        this["EVE_RegionNamesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("155")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_RegionNamesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_RegionNamesForeColorB_DK"]));
      }
      set
      {
        this["EVE_RegionNamesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_RegionNamesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_RegionNamesForeColorB_LT"]));
      }
      set
      {
        this["EVE_RegionNamesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_RegionNamesUserSize
    {
      get
      {
        return ((bool)(this["EVE_RegionNamesUserSize"]));
      }
      set
      {
        this["EVE_RegionNamesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_RegionNamesSize
    {
      get
      {
        return ((int)(this["EVE_RegionNamesSize"]));
      }
      set
      {
        this["EVE_RegionNamesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_RegionNamesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_RegionNamesUserTypeface"]));
      }
      set
      {
        this["EVE_RegionNamesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_RegionNamesTypeface
    {
      get
      {
        return ((string)(this["EVE_RegionNamesTypeface"]));
      }
      set
      {
        this["EVE_RegionNamesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_AttributesBold
    {
      get
      {
        return ((bool)(this["EVE_AttributesBold"]));
      }
      set
      {
        this["EVE_AttributesBold"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_AttributesItalic
    {
      get
      {
        return ((bool)(this["EVE_AttributesItalic"]));
      }
      set
      {
        this["EVE_AttributesItalic"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_AttributesUserColor
    {
      get
      {
        return ((bool)(this["EVE_AttributesUserColor"]));
      }
      set
      {
        this["EVE_AttributesUserColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("78")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_AttributesForeColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_AttributesForeColorR_DK"]));
      }
      set
      {
        this["EVE_AttributesForeColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("43")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_AttributesForeColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_AttributesForeColorR_LT"]));
      }
      set
      {
        this["EVE_AttributesForeColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("201")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_AttributesForeColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_AttributesForeColorG_DK"]));
      }
      set
      {
        this["EVE_AttributesForeColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("145")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_AttributesForeColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_AttributesForeColorG_LT"]));
      }
      set
      {
        this["EVE_AttributesForeColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("176")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_AttributesForeColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_AttributesForeColorB_DK"]));
      }
      set
      {
        this["EVE_AttributesForeColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("175")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_AttributesForeColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_AttributesForeColorB_LT"]));
      }
      set
      {
        this["EVE_AttributesForeColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_AttributesUserSize
    {
      get
      {
        return ((bool)(this["EVE_AttributesUserSize"]));
      }
      set
      {
        this["EVE_AttributesUserSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("135")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_AttributesSize
    {
      get
      {
        return ((int)(this["EVE_AttributesSize"]));
      }
      set
      {
        this["EVE_AttributesSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_AttributesUserTypeface
    {
      get
      {
        return ((bool)(this["EVE_AttributesUserTypeface"]));
      }
      set
      {
        this["EVE_AttributesUserTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EVE_AttributesTypeface
    {
      get
      {
        return ((string)(this["EVE_AttributesTypeface"]));
      }
      set
      {
        this["EVE_AttributesTypeface"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("90")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_TypeBodiesColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_TypeBodiesColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("160")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_TypeBodiesColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_TypeBodiesColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("90")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_TypeBodiesColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_TypeBodiesColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("160")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_TypeBodiesColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_TypeBodiesColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("90")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_TypeBodiesColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_TypeBodiesColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("160")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_TypeBodiesColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_TypeBodiesColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_TypeBodiesLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_TypeBodiesLineDashed"]));
      }
      set
      {
        this["EVE_CFL_TypeBodiesLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("86")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_MemberBodiesColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_MemberBodiesColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_MemberBodiesColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_MemberBodiesColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("156")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_MemberBodiesColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_MemberBodiesColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("122")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_MemberBodiesColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_MemberBodiesColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("214")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_MemberBodiesColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_MemberBodiesColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("204")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_MemberBodiesColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_MemberBodiesColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_MemberBodiesLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_MemberBodiesLineDashed"]));
      }
      set
      {
        this["EVE_CFL_MemberBodiesLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("87")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionIfColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionIfColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionIfColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionIfColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("166")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionIfColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionIfColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("150")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionIfColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionIfColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("74")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionIfColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionIfColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionIfColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionIfColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_SelectionIfLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_SelectionIfLineDashed"]));
      }
      set
      {
        this["EVE_CFL_SelectionIfLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("78")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionSwitchColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionSwitchColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionSwitchColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionSwitchColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("201")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionSwitchColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionSwitchColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionSwitchColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionSwitchColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("176")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionSwitchColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionSwitchColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_SelectionSwitchColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_SelectionSwitchColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_SelectionSwitchLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_SelectionSwitchLineDashed"]));
      }
      set
      {
        this["EVE_CFL_SelectionSwitchLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("214")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationForColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationForColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_IterationForColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("200")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationForColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationForColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_IterationForColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("157")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationForColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationForColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_IterationForColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("100")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationForColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationForColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_IterationForColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("133")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationForColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationForColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_IterationForColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationForColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationForColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_IterationForColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_IterationForLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_IterationForLineDashed"]));
      }
      set
      {
        this["EVE_CFL_IterationForLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("206")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationWhileDoColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationWhileDoColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("163")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationWhileDoColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationWhileDoColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("145")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationWhileDoColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationWhileDoColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("21")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationWhileDoColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationWhileDoColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("120")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationWhileDoColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationWhileDoColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("21")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_IterationWhileDoColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_IterationWhileDoColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_IterationWhileDoLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_IterationWhileDoLineDashed"]));
      }
      set
      {
        this["EVE_CFL_IterationWhileDoLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("244")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_ExcHandlingColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_ExcHandlingColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("200")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_ExcHandlingColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_ExcHandlingColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("71")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_ExcHandlingColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_ExcHandlingColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_ExcHandlingColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_ExcHandlingColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("71")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_ExcHandlingColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_ExcHandlingColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_ExcHandlingColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_ExcHandlingColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_ExcHandlingLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_ExcHandlingLineDashed"]));
      }
      set
      {
        this["EVE_CFL_ExcHandlingLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("197")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_OthersUsingEtcColorR_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_OthersUsingEtcColorR_DK"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcColorR_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_OthersUsingEtcColorR_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_OthersUsingEtcColorR_LT"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcColorR_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("134")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_OthersUsingEtcColorG_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_OthersUsingEtcColorG_DK"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcColorG_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_OthersUsingEtcColorG_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_OthersUsingEtcColorG_LT"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcColorG_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("192")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_OthersUsingEtcColorB_DK
    {
      get
      {
        return ((byte)(this["EVE_CFL_OthersUsingEtcColorB_DK"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcColorB_DK"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("128")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public byte EVE_CFL_OthersUsingEtcColorB_LT
    {
      get
      {
        return ((byte)(this["EVE_CFL_OthersUsingEtcColorB_LT"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcColorB_LT"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_OthersUsingEtcLineDashed
    {
      get
      {
        return ((bool)(this["EVE_CFL_OthersUsingEtcLineDashed"]));
      }
      set
      {
        this["EVE_CFL_OthersUsingEtcLineDashed"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesEnabled
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesEnabled"]));
      }
      set
      {
        this["EVE_BranchLinesEnabled"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesAlsoForTypeBodies
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesAlsoForTypeBodies"]));
      }
      set
      {
        this["EVE_BranchLinesAlsoForTypeBodies"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesAlsoForMethodBodies
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesAlsoForMethodBodies"]));
      }
      set
      {
        this["EVE_BranchLinesAlsoForMethodBodies"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesAlsoForTryCatch
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesAlsoForTryCatch"]));
      }
      set
      {
        this["EVE_BranchLinesAlsoForTryCatch"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("40")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_BranchLinesOpacity
    {
      get
      {
        return ((int)(this["EVE_BranchLinesOpacity"]));
      }
      set
      {
        this["EVE_BranchLinesOpacity"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("3")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_BranchLinesCaretEmphasisAmount
    {
      get
      {
        return ((int)(this["EVE_BranchLinesCaretEmphasisAmount"]));
      }
      set
      {
        this["EVE_BranchLinesCaretEmphasisAmount"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesCaretEmphasisPropagation
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesCaretEmphasisPropagation"]));
      }
      set
      {
        this["EVE_BranchLinesCaretEmphasisPropagation"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesSuperEmphasis
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesSuperEmphasis"]));
      }
      set
      {
        this["EVE_BranchLinesSuperEmphasis"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("200")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_BranchLinesSuperEmphasisOversize
    {
      get
      {
        return ((int)(this["EVE_BranchLinesSuperEmphasisOversize"]));
      }
      set
      {
        this["EVE_BranchLinesSuperEmphasisOversize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLinesTopOfViewLabels
    {
      get
      {
        return ((bool)(this["EVE_BranchLinesTopOfViewLabels"]));
      }
      set
      {
        this["EVE_BranchLinesTopOfViewLabels"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("9")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double EVE_BranchLinesTopOfViewLabelsFontSize
    {
      get
      {
        return ((double)(this["EVE_BranchLinesTopOfViewLabelsFontSize"]));
      }
      set
      {
        this["EVE_BranchLinesTopOfViewLabelsFontSize"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BranchLineLabelsGray
    {
      get
      {
        return ((bool)(this["EVE_BranchLineLabelsGray"]));
      }
      set
      {
        this["EVE_BranchLineLabelsGray"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("40")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_BranchLineLabelsOpacity
    {
      get
      {
        return ((int)(this["EVE_BranchLineLabelsOpacity"]));
      }
      set
      {
        this["EVE_BranchLineLabelsOpacity"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_CollapserEnabled
    {
      get
      {
        return ((bool)(this["EVE_CFL_CollapserEnabled"]));
      }
      set
      {
        this["EVE_CFL_CollapserEnabled"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_CollapseAtDoubleClick
    {
      get
      {
        return ((bool)(this["EVE_CFL_CollapseAtDoubleClick"]));
      }
      set
      {
        this["EVE_CFL_CollapseAtDoubleClick"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_CFL_HighlighterUsesLineColor
    {
      get
      {
        return ((bool)(this["EVE_CFL_HighlighterUsesLineColor"]));
      }
      set
      {
        this["EVE_CFL_HighlighterUsesLineColor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ShowDefinitionKindImages
    {
      get
      {
        return ((bool)(this["EVE_ShowDefinitionKindImages"]));
      }
      set
      {
        this["EVE_ShowDefinitionKindImages"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ShowEobDetails
    {
      get
      {
        return ((bool)(this["EVE_ShowEobDetails"]));
      }
      set
      {
        this["EVE_ShowEobDetails"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ShowEobDetails_ForMembers
    {
      get
      {
        return ((bool)(this["EVE_ShowEobDetails_ForMembers"]));
      }
      set
      {
        this["EVE_ShowEobDetails_ForMembers"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ShowEobDetails_ForRegions
    {
      get
      {
        return ((bool)(this["EVE_ShowEobDetails_ForRegions"]));
      }
      set
      {
        this["EVE_ShowEobDetails_ForRegions"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_ShowHotspots
    {
      get
      {
        return ((bool)(this["EVE_ShowHotspots"]));
      }
      set
      {
        this["EVE_ShowHotspots"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("60")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_EobOpacity
    {
      get
      {
        return ((int)(this["EVE_EobOpacity"]));
      }
      set
      {
        this["EVE_EobOpacity"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("80")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EVE_EobScaleDownFactor
    {
      get
      {
        return ((int)(this["EVE_EobScaleDownFactor"]));
      }
      set
      {
        this["EVE_EobScaleDownFactor"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_SkipSingleLineProperties
    {
      get
      {
        return ((bool)(this["EVE_SkipSingleLineProperties"]));
      }
      set
      {
        this["EVE_SkipSingleLineProperties"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EVE_BoldTextSelection
    {
      get
      {
        return ((bool)(this["EVE_BoldTextSelection"]));
      }
      set
      {
        this["EVE_BoldTextSelection"] = value;
      }
    }
  }
}
