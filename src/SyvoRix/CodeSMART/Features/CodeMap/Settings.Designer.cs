namespace SyvoRix.CodeSMART.Features.CodeMap
{


    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public Settings()
        {
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_EnabledInCS
        {
            get
            {
                return ((bool)(this["CM_EnabledInCS"]));
            }
            set
            {
                this["CM_EnabledInCS"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_EnabledInVB
        {
            get
            {
                return ((bool)(this["CM_EnabledInVB"]));
            }
            set
            {
                this["CM_EnabledInVB"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int CM_MaxLocalHistoryItems
        {
            get
            {
                return ((int)(this["CM_MaxLocalHistoryItems"]));
            }
            set
            {
                this["CM_MaxLocalHistoryItems"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int CM_MaxGlobalHistoryItems
        {
            get
            {
                return ((int)(this["CM_MaxGlobalHistoryItems"]));
            }
            set
            {
                this["CM_MaxGlobalHistoryItems"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CM_Sort
        {
            get
            {
                return ((int)(this["CM_Sort"]));
            }
            set
            {
                this["CM_Sort"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_GroupByItemKind
        {
            get
            {
                return ((bool)(this["CM_GroupByItemKind"]));
            }
            set
            {
                this["CM_GroupByItemKind"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_GroupByItemScope
        {
            get
            {
                return ((bool)(this["CM_GroupByItemScope"]));
            }
            set
            {
                this["CM_GroupByItemScope"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_PlaceRegionsAtTop
        {
            get
            {
                return ((bool)(this["CM_PlaceRegionsAtTop"]));
            }
            set
            {
                this["CM_PlaceRegionsAtTop"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_PlaceClassesAtTop
        {
            get
            {
                return ((bool)(this["CM_PlaceClassesAtTop"]));
            }
            set
            {
                this["CM_PlaceClassesAtTop"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_SortingIgnoreCase
        {
            get
            {
                return ((bool)(this["CM_SortingIgnoreCase"]));
            }
            set
            {
                this["CM_SortingIgnoreCase"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_StoreVS10xFileAtProjectRoot
        {
            get
            {
                return ((bool)(this["CM_StoreVS10xFileAtProjectRoot"]));
            }
            set
            {
                this["CM_StoreVS10xFileAtProjectRoot"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_HighlightHistoryInCode
        {
            get
            {
                return ((bool)(this["CM_HighlightHistoryInCode"]));
            }
            set
            {
                this["CM_HighlightHistoryInCode"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public byte CM_OpacityCodeBackground
        {
            get
            {
                return ((byte)(this["CM_OpacityCodeBackground"]));
            }
            set
            {
                this["CM_OpacityCodeBackground"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_AddToScrollMapHistory
        {
            get
            {
                return ((bool)(this["CM_AddToScrollMapHistory"]));
            }
            set
            {
                this["CM_AddToScrollMapHistory"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_Side
        {
            get
            {
                return ((int)(this["CM_Side"]));
            }
            set
            {
                this["CM_Side"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_Theme
        {
            get
            {
                return ((int)(this["CM_Theme"]));
            }
            set
            {
                this["CM_Theme"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CM_ColorIntensity
        {
            get
            {
                return ((int)(this["CM_ColorIntensity"]));
            }
            set
            {
                this["CM_ColorIntensity"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_InheritThemeFromEditor
        {
            get
            {
                return ((bool)(this["CM_InheritThemeFromEditor"]));
            }
            set
            {
                this["CM_InheritThemeFromEditor"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CM_ShowVarsConstsAndEnumItems
        {
            get
            {
                return ((int)(this["CM_ShowVarsConstsAndEnumItems"]));
            }
            set
            {
                this["CM_ShowVarsConstsAndEnumItems"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowApiDeclares
        {
            get
            {
                return ((bool)(this["CM_ShowApiDeclares"]));
            }
            set
            {
                this["CM_ShowApiDeclares"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseContainerImages
        {
            get
            {
                return ((bool)(this["CM_UseContainerImages"]));
            }
            set
            {
                this["CM_UseContainerImages"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_UseChildScaling
        {
            get
            {
                return ((bool)(this["CM_UseChildScaling"]));
            }
            set
            {
                this["CM_UseChildScaling"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseNonDimmedImageForPublicMembers
        {
            get
            {
                return ((bool)(this["CM_UseNonDimmedImageForPublicMembers"]));
            }
            set
            {
                this["CM_UseNonDimmedImageForPublicMembers"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int CM_MaxLineCountForLoading
        {
            get
            {
                return ((int)(this["CM_MaxLineCountForLoading"]));
            }
            set
            {
                this["CM_MaxLineCountForLoading"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowRegions
        {
            get
            {
                return ((bool)(this["CM_ShowRegions"]));
            }
            set
            {
                this["CM_ShowRegions"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowInterfaces
        {
            get
            {
                return ((bool)(this["CM_ShowInterfaces"]));
            }
            set
            {
                this["CM_ShowInterfaces"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_DiezRegions
        {
            get
            {
                return ((bool)(this["CM_DiezRegions"]));
            }
            set
            {
                this["CM_DiezRegions"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_AutoHideMode
        {
            get
            {
                return ((bool)(this["CM_AutoHideMode"]));
            }
            set
            {
                this["CM_AutoHideMode"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_NoAutohideOnKeyboardFocus
        {
            get
            {
                return ((bool)(this["CM_NoAutohideOnKeyboardFocus"]));
            }
            set
            {
                this["CM_NoAutohideOnKeyboardFocus"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_InAutoHideModeShowOnlyOnLabelHover
        {
            get
            {
                return ((bool)(this["CM_InAutoHideModeShowOnlyOnLabelHover"]));
            }
            set
            {
                this["CM_InAutoHideModeShowOnlyOnLabelHover"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_BreadcrumbsHoverHighlighting
        {
            get
            {
                return ((bool)(this["CM_BreadcrumbsHoverHighlighting"]));
            }
            set
            {
                this["CM_BreadcrumbsHoverHighlighting"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_SyncCollapsingCodeMapToEditor
        {
            get
            {
                return ((bool)(this["CM_SyncCollapsingCodeMapToEditor"]));
            }
            set
            {
                this["CM_SyncCollapsingCodeMapToEditor"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_SyncCollapsingEditorToCodeMap
        {
            get
            {
                return ((bool)(this["CM_SyncCollapsingEditorToCodeMap"]));
            }
            set
            {
                this["CM_SyncCollapsingEditorToCodeMap"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_SyncEnabled
        {
            get
            {
                return ((bool)(this["CM_SyncEnabled"]));
            }
            set
            {
                this["CM_SyncEnabled"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int CM_OpacityInactiveClass
        {
            get
            {
                return ((int)(this["CM_OpacityInactiveClass"]));
            }
            set
            {
                this["CM_OpacityInactiveClass"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_TrackActiveItem
        {
            get
            {
                return ((bool)(this["CM_TrackActiveItem"]));
            }
            set
            {
                this["CM_TrackActiveItem"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ScrollToSelected
        {
            get
            {
                return ((bool)(this["CM_ScrollToSelected"]));
            }
            set
            {
                this["CM_ScrollToSelected"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_TrackCurrentViewport
        {
            get
            {
                return ((bool)(this["CM_TrackCurrentViewport"]));
            }
            set
            {
                this["CM_TrackCurrentViewport"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowSupertypeName
        {
            get
            {
                return ((bool)(this["CM_ShowSupertypeName"]));
            }
            set
            {
                this["CM_ShowSupertypeName"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowImplementedInterfaceNames
        {
            get
            {
                return ((bool)(this["CM_ShowImplementedInterfaceNames"]));
            }
            set
            {
                this["CM_ShowImplementedInterfaceNames"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseSlightlyWiderFontsForTypes
        {
            get
            {
                return ((bool)(this["CM_UseSlightlyWiderFontsForTypes"]));
            }
            set
            {
                this["CM_UseSlightlyWiderFontsForTypes"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int CM_TypeTitlesWidenBy
        {
            get
            {
                return ((int)(this["CM_TypeTitlesWidenBy"]));
            }
            set
            {
                this["CM_TypeTitlesWidenBy"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseSlightlyWiderFontsForInterfaceImpl
        {
            get
            {
                return ((bool)(this["CM_UseSlightlyWiderFontsForInterfaceImpl"]));
            }
            set
            {
                this["CM_UseSlightlyWiderFontsForInterfaceImpl"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int CM_InterfaceImplTitlesWidenBy
        {
            get
            {
                return ((int)(this["CM_InterfaceImplTitlesWidenBy"]));
            }
            set
            {
                this["CM_InterfaceImplTitlesWidenBy"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseCondensedFont
        {
            get
            {
                return ((bool)(this["CM_UseCondensedFont"]));
            }
            set
            {
                this["CM_UseCondensedFont"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int CM_CondenseFontBy
        {
            get
            {
                return ((int)(this["CM_CondenseFontBy"]));
            }
            set
            {
                this["CM_CondenseFontBy"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseCondensedParameterList
        {
            get
            {
                return ((bool)(this["CM_UseCondensedParameterList"]));
            }
            set
            {
                this["CM_UseCondensedParameterList"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int CM_CondenseParameterListBy
        {
            get
            {
                return ((int)(this["CM_CondenseParameterListBy"]));
            }
            set
            {
                this["CM_CondenseParameterListBy"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseGlobalHistory
        {
            get
            {
                return ((bool)(this["CM_UseGlobalHistory"]));
            }
            set
            {
                this["CM_UseGlobalHistory"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_SingleClickNavigation
        {
            get
            {
                return ((bool)(this["CM_SingleClickNavigation"]));
            }
            set
            {
                this["CM_SingleClickNavigation"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ExpandMethodOnNavigation
        {
            get
            {
                return ((bool)(this["CM_ExpandMethodOnNavigation"]));
            }
            set
            {
                this["CM_ExpandMethodOnNavigation"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseAnimations
        {
            get
            {
                return ((bool)(this["CM_UseAnimations"]));
            }
            set
            {
                this["CM_UseAnimations"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_FilterAlwaysVisible
        {
            get
            {
                return ((bool)(this["CM_FilterAlwaysVisible"]));
            }
            set
            {
                this["CM_FilterAlwaysVisible"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowParameters
        {
            get
            {
                return ((bool)(this["CM_ShowParameters"]));
            }
            set
            {
                this["CM_ShowParameters"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowRetType
        {
            get
            {
                return ((bool)(this["CM_ShowRetType"]));
            }
            set
            {
                this["CM_ShowRetType"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowTooltips
        {
            get
            {
                return ((bool)(this["CM_ShowTooltips"]));
            }
            set
            {
                this["CM_ShowTooltips"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowDocComments
        {
            get
            {
                return ((bool)(this["CM_ShowDocComments"]));
            }
            set
            {
                this["CM_ShowDocComments"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_AlwaysShowTooltipsForTrimmedNames
        {
            get
            {
                return ((bool)(this["CM_AlwaysShowTooltipsForTrimmedNames"]));
            }
            set
            {
                this["CM_AlwaysShowTooltipsForTrimmedNames"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int CM_OpacityParameters
        {
            get
            {
                return ((int)(this["CM_OpacityParameters"]));
            }
            set
            {
                this["CM_OpacityParameters"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int CM_OpacityRegions
        {
            get
            {
                return ((int)(this["CM_OpacityRegions"]));
            }
            set
            {
                this["CM_OpacityRegions"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CM_FontFace
        {
            get
            {
                return ((string)(this["CM_FontFace"]));
            }
            set
            {
                this["CM_FontFace"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int CM_FontSize
        {
            get
            {
                return ((int)(this["CM_FontSize"]));
            }
            set
            {
                this["CM_FontSize"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_ItemStandardFontSemiBold
        {
            get
            {
                return ((int)(this["CM_ItemStandardFontSemiBold"]));
            }
            set
            {
                this["CM_ItemStandardFontSemiBold"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("T4MVC.*;*.generated.*")]
        public string CM_Exclusions
        {
            get
            {
                return ((string)(this["CM_Exclusions"]));
            }
            set
            {
                this["CM_Exclusions"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_WorkbenchVisible
        {
            get
            {
                return ((bool)(this["CM_WorkbenchVisible"]));
            }
            set
            {
                this["CM_WorkbenchVisible"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_GlobalSolutionShortcutsExpanded
        {
            get
            {
                return ((bool)(this["CM_GlobalSolutionShortcutsExpanded"]));
            }
            set
            {
                this["CM_GlobalSolutionShortcutsExpanded"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_MiniViewEnabled
        {
            get
            {
                return ((bool)(this["CM_MiniViewEnabled"]));
            }
            set
            {
                this["CM_MiniViewEnabled"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_SyncZoom
        {
            get
            {
                return ((bool)(this["CM_SyncZoom"]));
            }
            set
            {
                this["CM_SyncZoom"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_FullRefreshAtSave
        {
            get
            {
                return ((bool)(this["CM_FullRefreshAtSave"]));
            }
            set
            {
                this["CM_FullRefreshAtSave"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_UseAllTimeUsageData
        {
            get
            {
                return ((bool)(this["CM_UseAllTimeUsageData"]));
            }
            set
            {
                this["CM_UseAllTimeUsageData"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_BoldRegions
        {
            get
            {
                return ((bool)(this["CM_BoldRegions"]));
            }
            set
            {
                this["CM_BoldRegions"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int CM_HistoryHighlightKind
        {
            get
            {
                return ((int)(this["CM_HistoryHighlightKind"]));
            }
            set
            {
                this["CM_HistoryHighlightKind"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint CM_HiddenPopupItems
        {
            get
            {
                return ((uint)(this["CM_HiddenPopupItems"]));
            }
            set
            {
                this["CM_HiddenPopupItems"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int CM_ToolTipDelay
        {
            get
            {
                return ((int)(this["CM_ToolTipDelay"]));
            }
            set
            {
                this["CM_ToolTipDelay"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int CM_Width
        {
            get
            {
                return ((int)(this["CM_Width"]));
            }
            set
            {
                this["CM_Width"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_Minimized
        {
            get
            {
                return ((bool)(this["CM_Minimized"]));
            }
            set
            {
                this["CM_Minimized"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Constant
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Constant"]));
            }
            set
            {
                this["CM_ShowItemKind_Constant"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Constructor
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Constructor"]));
            }
            set
            {
                this["CM_ShowItemKind_Constructor"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_EnumItem
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_EnumItem"]));
            }
            set
            {
                this["CM_ShowItemKind_EnumItem"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Event
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Event"]));
            }
            set
            {
                this["CM_ShowItemKind_Event"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Method
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Method"]));
            }
            set
            {
                this["CM_ShowItemKind_Method"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_MethodEventHandler
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_MethodEventHandler"]));
            }
            set
            {
                this["CM_ShowItemKind_MethodEventHandler"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_MethodOverride
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_MethodOverride"]));
            }
            set
            {
                this["CM_ShowItemKind_MethodOverride"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Operator
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Operator"]));
            }
            set
            {
                this["CM_ShowItemKind_Operator"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Property
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Property"]));
            }
            set
            {
                this["CM_ShowItemKind_Property"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_PropertyOverride
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_PropertyOverride"]));
            }
            set
            {
                this["CM_ShowItemKind_PropertyOverride"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CM_ShowItemKind_Variable
        {
            get
            {
                return ((bool)(this["CM_ShowItemKind_Variable"]));
            }
            set
            {
                this["CM_ShowItemKind_Variable"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_EmphasisLightThemeColorR
        {
            get
            {
                return ((int)(this["CM_EmphasisLightThemeColorR"]));
            }
            set
            {
                this["CM_EmphasisLightThemeColorR"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_EmphasisLightThemeColorG
        {
            get
            {
                return ((int)(this["CM_EmphasisLightThemeColorG"]));
            }
            set
            {
                this["CM_EmphasisLightThemeColorG"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public int CM_EmphasisLightThemeColorB
        {
            get
            {
                return ((int)(this["CM_EmphasisLightThemeColorB"]));
            }
            set
            {
                this["CM_EmphasisLightThemeColorB"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public int CM_EmphasisDarkThemeColorR
        {
            get
            {
                return ((int)(this["CM_EmphasisDarkThemeColorR"]));
            }
            set
            {
                this["CM_EmphasisDarkThemeColorR"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public int CM_EmphasisDarkThemeColorG
        {
            get
            {
                return ((int)(this["CM_EmphasisDarkThemeColorG"]));
            }
            set
            {
                this["CM_EmphasisDarkThemeColorG"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_EmphasisDarkThemeColorB
        {
            get
            {
                return ((int)(this["CM_EmphasisDarkThemeColorB"]));
            }
            set
            {
                this["CM_EmphasisDarkThemeColorB"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_LastLightTheme
        {
            get
            {
                return ((int)(this["CM_LastLightTheme"]));
            }
            set
            {
                this["CM_LastLightTheme"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CM_Background
        {
            get
            {
                return ((int)(this["CM_Background"]));
            }
            set
            {
                this["CM_Background"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_ShiftClickMessageDone
        {
            get
            {
                return ((bool)(this["CM_ShiftClickMessageDone"]));
            }
            set
            {
                this["CM_ShiftClickMessageDone"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CM_TagCloudStyleHistory
        {
            get
            {
                return ((bool)(this["CM_TagCloudStyleHistory"]));
            }
            set
            {
                this["CM_TagCloudStyleHistory"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int CM_TagCloudStyleHistoryMinItemCount
        {
            get
            {
                return ((int)(this["CM_TagCloudStyleHistoryMinItemCount"]));
            }
            set
            {
                this["CM_TagCloudStyleHistoryMinItemCount"] = value;
            }
        }
    }

}
