/*
 * Decorates one code map item from its code element and the code map settings. ApplyClassTypeColor
 * handles type nodes and ApplyElementKind handles members. Both set the item's colour, kind,
 * static marker, sort keys and icon paths. Icon paths are built by the static helpers as "img\\"
 * plus a base name plus IconNames.GetIconFileName of the colour mode. ApplyElementKind loads the
 * parent name, interface name and implementor flag from SearchScopeState, then reads the parent
 * name back to pick the "-implementor" icon variant. ShortenTypeNames separately rewrites System
 * type names inside generic text into language keywords.
 */
using System;
using System.Collections.Generic;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.CodeMap;

  /// <summary>
  /// Settings are read once in the constructor, and every instance method writes its result
  /// straight into the wrapped item.
  /// </summary>
  internal sealed class CodeMapDecorator {
    private readonly CodeMapItem _item;
    /// <summary>
    /// From UseContainerImages; when false, ApplyClassTypeColor sets a colour but no icons.
    /// ApplyElementKind does not read it.
    /// </summary>
    private readonly bool _showDeclaration;
    /// <summary>
    /// From DimmingLevel; in the field branch, only the value 2 lets a field whose access is value
    /// 0 get an icon.
    /// </summary>
    private readonly int _access;
    /// <summary>
    /// From groupByItemKind; when false, no SortKeyField_Kind or SortKeyField_Scope is written.
    /// </summary>
    private readonly bool _isSorting;
    /// <summary>
    /// Icon base names by element kind, with Class and Module sharing "class". A kind missing here,
    /// such as PropertyAccessor, gives GetImageSources an empty icon.
    /// </summary>
    private static Dictionary<CodeElementKind, string> _elements = new Dictionary<CodeElementKind, string> {
        { CodeElementKind.Class, "class" },
        { CodeElementKind.Module, "class" },
        { CodeElementKind.Enum, "enum" },
        { CodeElementKind.Interface, "interface" },
        { CodeElementKind.Struct, "struct" },
        { CodeElementKind.Delegate, "delegate" },
        { CodeElementKind.Constructor, "xconstructor" },
        { CodeElementKind.DeclareDecl, "xapi" },
        { CodeElementKind.Destructor, "xdestructor" },
        { CodeElementKind.Event, "xevent" },
        { CodeElementKind.Field, "xvar" },
        { CodeElementKind.Function, "xmethod" },
        { CodeElementKind.Operator, "xoperator" },
        { CodeElementKind.Property, "xproperty" },};
    /// <summary>
    /// Suffix placed after "img\\xscope" for the access icon; an access value missing here leaves
    /// the suffix empty and is logged.
    /// </summary>
    private static Dictionary<AccessModifier, string> _names = new Dictionary<AccessModifier, string> {
        { AccessModifier.Public, "-public" },
        { AccessModifier.Internal, "-internal" },
        { AccessModifier.Private, "-private" },
        { AccessModifier.Protected, "-protected" },};
    /// <summary>
    /// Parent name, interface name and implementor flag, reached only through the Get/Set pairs
    /// below.
    /// </summary>
    private string _itemBaseClassName;
    private string _itemClassName;
    private bool _itemSystemName;
    /// <summary>
    /// The parent name starts as empty rather than null, because ApplyElementKind reads its Length
    /// before any scope data may have been loaded.
    /// </summary>
    public CodeMapDecorator(CodeMapItem item, CodeMapSettings o) { _item = item; _showDeclaration = o.UseContainerImages(); _access = o.DimmingLevel(); _isSorting = o.groupByItemKind; SetParentName(string.Empty); }
    /// <summary>
    /// Null gives Blue, Struct and Enum give Gray, Interface gives Green, and every other kind
    /// gives Blue.
    /// </summary>
    public static CodeMapItem.ItemColor GetDefaultItemColor(CodeModelElement e) { if (e == null) return CodeMapItem.ItemColor.Blue; switch (e.GetKind()) { case CodeElementKind.Struct: case CodeElementKind.Enum: return CodeMapItem.ItemColor.Gray; case CodeElementKind.Interface: return CodeMapItem.ItemColor.Green; } return CodeMapItem.ItemColor.Blue; }
    public static void GetImageSources(CodeModelElement e, int accessColorMode, out string resDeclarationIcon, out string resAccessIcon) {
      // Both outputs stay empty for a null element or a property accessor, so callers can test
      // Length without a null check.
      resAccessIcon = string.Empty; resDeclarationIcon = string.Empty; if (e == null || e.GetKind() == CodeElementKind.PropertyAccessor) return;
      // TryGetValue writes null on a miss; the next line turns that back into empty so the Length
      // test cannot throw.
      _elements.TryGetValue(e.GetKind(), out resDeclarationIcon);
      if (resDeclarationIcon == null) resDeclarationIcon = string.Empty;
      if (resDeclarationIcon.Length > 0) {
        // For example, Class with colour mode m gives "img\\class" plus
        // IconNames.GetIconFileName(m).
        resDeclarationIcon = BuildImgSrc(resDeclarationIcon, accessColorMode);
        resAccessIcon = BuildImgSrcScope(e.GetAccess(), accessColorMode);
} else { DebugLog.LogFormat("ExtractImageSources: Could not extract imageSource for codeelement {0} (kind: '{1}')", new object[] { e.GetName(), e.GetKind() }); }
}
    private void SetImageSource(string imageSource, string imageSourceScope) {
      // An empty source leaves the item's earlier icons and visibility untouched.
      if (string.IsNullOrEmpty(imageSource)) return;
      _item.ImageSource = imageSource;
      _item.ImageSourceScope = imageSourceScope;
      _item.ImageVisibility = "Visible";
}
    public void ApplyClassTypeColor(int access, int classTypeColorMode, int accessColorMode, bool isCurrent, bool isBold) {
      _item.IsClassType = true;
      // The current item ignores the colour mode: Dark when bold, otherwise Gray.
      if (isCurrent) _item.ClassTypeItemColor = isBold ? CodeMapItem.ItemColor.Dark : CodeMapItem.ItemColor.Gray; else {
        switch (classTypeColorMode) {
          case 0: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Gray; break;
          case 1: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Red; break;
          case 2: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Green; break;
          case 3: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Blue; break;
          // Mode 4 colours by the numeric access 0 to 3; any other access leaves the colour as it
          // was.
          case 4: switch (access) { case 0: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Blue; break; case 1: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Green; break; case 2: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Red; break; case 3: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Gray; break; } break;
          case 6: _item.ClassTypeItemColor = CodeMapItem.ItemColor.Dark; break;
          // Covers mode 5 and any value outside 0 to 6, falling back to the colour for the
          // element's kind.
          default: _item.ClassTypeItemColor = GetDefaultItemColor(_item.CodeElement); break;
}
}
      if (_showDeclaration) { string imageSource, imageSourceScope; GetImageSources(_item.CodeElement, accessColorMode, out imageSource, out imageSourceScope); if (imageSource.Length > 0) SetImageSource(imageSource, imageSourceScope); }
}
    /// <summary>
    /// Returns false when no icon base name was chosen: an unknown kind, a hidden field, a
    /// non-enum-member field, or a failed cast. Otherwise it returns withInstancing.
    /// </summary>
    public bool ApplyElementKind(int accessColorMode) {
      string imgSourceBaseName;
      string instancingIcon;
      // _item.CodeElement is dereferenced here, so it must be set before this call.
      AccessModifier access = _item.CodeElement.GetAccess();
      bool withInstancing = true; imgSourceBaseName = string.Empty;
      CodeElementKind elementType = _item.CodeElement.GetKind();
      switch (elementType) {
        case CodeElementKind.Event:
          EventDeclarationItem ev = _item.CodeElement as EventDeclarationItem;
          // An exception from GetIsStatic is swallowed and the event is treated as non-static.
          if (ev != null) { bool isStatic = false; try { isStatic = ev.GetIsStatic(); } catch { }
            _item.ItemInstancing = isStatic ? InstancingKind.Static : InstancingKind.None;
            if (isStatic) _item.ImageSourceInstancing = "img\\xinstancing-static" + IconNames.GetIconFileName(accessColorMode);
}
          // Sort keys used in this method: "_a" api, "a" constructor, "b" destructor, "c" event,
          // "d" operator, "e" property, "f" method, "g" event-handler method, "5" constant, "6"
          // variable.
          _item.IsPublic = access != 0; imgSourceBaseName = "xevent"; _item.ItemKind = CodeMapItemKind.Event; if (_isSorting) _item.SortKeyField_Kind = "c";
          // A non-empty filter stored as parent name switches the icon to its "-implementor" form
          // at the end of this method.
          if (SearchScopeState.TryLoad(_item.CodeElement)) { SetParentName(SearchScopeState.CurrentFilter()); SetInterfaceName(SearchScopeState.CurrentScope()); SetImplementor(SearchScopeState.IsActive()); }
          break;
        case CodeElementKind.Function: case CodeElementKind.Constructor: case CodeElementKind.Destructor: case CodeElementKind.Operator: case CodeElementKind.DeclareDecl:
          MemberSignature mIcon = _item.CodeElement as MemberSignature; bool isDeclareDecl = _item.CodeElement.GetKind() == CodeElementKind.DeclareDecl;
          if (mIcon != null) {
            // A DeclareDecl member is never marked static, even when GetIsStatic is true.
            if (mIcon.GetIsStatic() && !isDeclareDecl) { _item.ItemInstancing = InstancingKind.Static; _item.ImageSourceInstancing = "img\\xinstancing-static" + IconNames.GetIconFileName(accessColorMode); } else _item.ItemInstancing = InstancingKind.None;
            elementType = mIcon.GetKind();
            switch (elementType) {
              case CodeElementKind.Constructor: _item.ItemKind = CodeMapItemKind.Constructor; imgSourceBaseName = "xconstructor"; if (_isSorting) { _item.SortKeyField_Kind = "a"; _item.SortKeyField_Scope = "b"; } break;
              case CodeElementKind.Destructor: _item.ItemKind = CodeMapItemKind.Constructor; imgSourceBaseName = "xdestructor"; if (_isSorting) { _item.SortKeyField_Kind = "b"; _item.SortKeyField_Scope = "b"; } break;
              case CodeElementKind.Operator: _item.ItemKind = CodeMapItemKind.Operator; imgSourceBaseName = "xoperator"; if (_isSorting) _item.SortKeyField_Kind = "d"; break;
              default:
                if (mIcon.GetKind() == CodeElementKind.Function && EventArgsChecker.IsEventArgsMethod(mIcon as FunctionNode)) { _item.ItemKind = CodeMapItemKind.MethodEventHandler; imgSourceBaseName = "xmethod-eventhandler"; if (_isSorting) _item.SortKeyField_Kind = "g"; } else {
                  // DeclareDecl always gets the "xapi" icon, but its ItemKind still follows
                  // IsOverride.
                  imgSourceBaseName = isDeclareDecl ? "xapi" : mIcon.IsOverride() ? "xmethod-override" : "xmethod"; _item.ItemKind = mIcon.IsOverride() ? CodeMapItemKind.MethodOverride : CodeMapItemKind.Method;
                  if (_isSorting) _item.SortKeyField_Kind = isDeclareDecl ? "_a" : "f";
}
                // Scope data is applied when the search scope is active, or when it is inactive
                // and the member is public; DeclareDecl is skipped.
                if (!isDeclareDecl && SearchScopeState.TryLoad(_item.CodeElement)) { if (SearchScopeState.IsActive() || !SearchScopeState.IsActive() && access == AccessModifier.Public) { SetParentName(SearchScopeState.CurrentFilter()); SetInterfaceName(SearchScopeState.CurrentScope()); SetImplementor(SearchScopeState.IsActive()); } }
                break;
}
              // Reached only when the cast succeeded; if mIcon is null the base name stays empty
              // and the method returns false.
              _item.IsPublic = access != 0;
}
          break;
        case CodeElementKind.Property:
          _item.IsPublic = access != 0; _item.ItemInstancing = _item.CodeElement.GetIsStatic() ? InstancingKind.Static : InstancingKind.None;
          if (_item.CodeElement.GetIsStatic()) _item.ImageSourceInstancing = "img\\xinstancing-static" + IconNames.GetIconFileName(accessColorMode);
          // IsOverride chooses both the icon and the ItemKind.
          PropertyCodeItem pnn = _item.CodeElement as PropertyCodeItem; imgSourceBaseName = pnn.IsOverride() ? "xproperty-override" : "xproperty";
          _item.ItemKind = pnn.IsOverride() ? CodeMapItemKind.PropertyOverride : CodeMapItemKind.Property; if (_isSorting) _item.SortKeyField_Kind = "e";
          if (SearchScopeState.TryLoad(_item.CodeElement)) { SetParentName(SearchScopeState.CurrentFilter()); SetInterfaceName(SearchScopeState.CurrentScope()); SetImplementor(SearchScopeState.IsActive()); }
          break;
        case CodeElementKind.Field:
          _item.ItemInstancing = _item.CodeElement.GetIsStatic() ? InstancingKind.Static : InstancingKind.None;
          if (_item.CodeElement.GetIsStatic()) _item.ImageSourceInstancing = "img\\xinstancing-static" + IconNames.GetIconFileName(accessColorMode);
          _item.IsPublic = access != 0;
          // When this test fails, the field gets no icon and the method returns false.
          if (_access == 2 || _item.IsPublic) {
            EnumMemberModel icon = _item.CodeElement as EnumMemberModel; if (icon != null) {
              // A marked member whose parent is an EnumSymbolNode becomes an enum item with no
              // sort key. Any other marked member, including one whose GetParent threw, becomes a
              // constant. An unmarked member becomes a variable.
              if (icon.IsMarked()) { EnumSymbolNode icon2 = null; try { icon2 = icon.GetParent() as EnumSymbolNode; } catch { } if (icon2 != null) { imgSourceBaseName = "xenumitem"; _item.ItemKind = CodeMapItemKind.EnumItem; } else { imgSourceBaseName = "xconst"; _item.ItemKind = CodeMapItemKind.Constant; if (_isSorting) _item.SortKeyField_Kind = "5"; } } else { imgSourceBaseName = "xvar"; _item.ItemKind = CodeMapItemKind.Variable; if (_isSorting) _item.SortKeyField_Kind = "6"; }
}
} else withInstancing = false;
          break;
        default: _item.ItemKind = CodeMapItemKind._Unknown; DebugLog.LogMessage("Decorator, unknown item"); withInstancing = false; break;
}
      // Leaves the item's images unchanged when no icon was chosen.
      if (imgSourceBaseName.Length == 0) return false;
      // For example, parent "IFoo" with base "xproperty" gives "xproperty-implementor".
      // Event-handler and override methods keep their plain name; "xproperty-override" does not
      // match the exclusions, so it still gets the suffix.
      if (GetParentName().Length > 0 && !imgSourceBaseName.Equals("xmethod-eventhandler") && !imgSourceBaseName.Equals("xmethod-override")) instancingIcon = imgSourceBaseName + "-implementor"; else instancingIcon = imgSourceBaseName;
      SetImageSource(BuildImgSrc(instancingIcon, accessColorMode), BuildImgSrcScope(access, accessColorMode));
      return withInstancing;
}
    /// <summary>
    /// For example, Private with mode m gives "img\\xscope-private" plus
    /// IconNames.GetIconFileName(m).
    /// </summary>
    private static string BuildImgSrcScope(AccessModifier access, int accessColorMode) { string accessName = string.Empty; _names.TryGetValue(access, out accessName); if (string.IsNullOrEmpty(accessName)) { DebugLog.LogFormat("scopePart empty, access:{0}", new object[] { access }); } return "img\\xscope" + accessName + IconNames.GetIconFileName(accessColorMode); }
    private static string BuildImgSrc(string itemName, int accessColorMode) => "img\\" + itemName + IconNames.GetIconFileName(accessColorMode);
    public string GetParentName() => _itemBaseClassName; public void SetParentName(string name) => _itemBaseClassName = name;
    public string GetInterfaceName() => _itemClassName; public void SetInterfaceName(string name) => _itemClassName = name;
    public bool IsImplementor() => _itemSystemName; public void SetImplementor(bool value) => _itemSystemName = value;
    /// <summary>
    /// Runs only when the text contains both "&lt;" and "System.". For example, C#
    /// "List&lt;System.Int32&gt;" becomes "List&lt;int&gt;" and VB "List&lt;System.Int64&gt;"
    /// becomes "List&lt;Long&gt;". The catch-all "System." removal must come last, or
    /// "System.Int32" would become "Int32" instead of a keyword. The prefix is dereferenced, so it
    /// must not be null.
    /// </summary>
    public static string ShortenTypeNames(string prefix, CodeContextKind language) { if (prefix.IndexOf("<") > -1 && prefix.IndexOf("System.") > -1) { if (language == CodeContextKind.VB) { prefix = prefix.Replace("System.Int16", "Short"); prefix = prefix.Replace("System.Int32", "Integer"); prefix = prefix.Replace("System.Int64", "Long"); prefix = prefix.Replace("System.", ""); } else { prefix = prefix.Replace("System.Int16", "short"); prefix = prefix.Replace("System.Int32", "int"); prefix = prefix.Replace("System.Int64", "long"); prefix = prefix.Replace("System.UInt16", "ushort"); prefix = prefix.Replace("System.UInt32", "uint"); prefix = prefix.Replace("System.UInt64", "ulong"); prefix = prefix.Replace("System.Single", "float"); prefix = prefix.Replace("System.Boolean", "bool"); prefix = prefix.Replace("System.Double", "double"); prefix = prefix.Replace("System.Char", "char"); prefix = prefix.Replace("System.Decimal", "decimal"); prefix = prefix.Replace("System.Object", "object"); prefix = prefix.Replace("System.String", "string"); prefix = prefix.Replace("System.", ""); } }
      return prefix;
}
}
