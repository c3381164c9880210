/*
 * Holds the display text for one entry of a member map: either a code element, whose text is split
 * into a name part and a parameter part, or a tracked region, which has only a name. Setting Name
 * or ParamInfo raises a change notification so a bound view refreshes; the other properties do not
 * notify. The element constructor fills both strings first and then puts the caller's prefix in
 * front of the name.
 */
using App.CodeMap;

/// <summary>
/// this class is the data source for the navigation bar member map
/// </summary>
internal sealed class CodeMapEntry : NotifyPropertyChangedBase
{
  private EobDetailPanel _EobDetailUI;
  private CodeModelElement _CodeElement;
  private TrackedSpanNode _Region;
  /// <summary>
  /// the underlying property for Name, didn't use automatic props because
  /// of the need of refresh on update
  /// </summary>
  private string _Name = string.Empty;
  private string _ParamInfo = string.Empty;

  private CodeMapEntry()
  {
  }

  /// <summary>
  /// Splits the element's text at the first place its label occurs; for example, text "Foo(int)"
  /// with label "(int)" gives Name "Foo" and ParamInfo "(int)". Implicit elements skip the split
  /// and take their whole text as Name.
  /// </summary>
  public CodeMapEntry(CodeModelElement cm, string s)
  {
    CodeElement = cm;
    if (!cm.GetIsImplicit())
    {
      if (cm.GetKind() != CodeElementKind.PropertyAccessor)
      {
        MemberSignature method = cm as MemberSignature;
        if (method != null)
        {
          string text = method.GetText();
          string label = method.GetLabel();
          int idx = text.IndexOf(label);
          // When the label is not found, Name stays empty here and later falls back to the whole
          // text, while ParamInfo holds only the label.
          if (idx > -1)
          {
            Name = text.Substring(0, idx);
            ParamInfo = text.Substring(idx);
          }
          else
          {
            ParamInfo = label;  //the arguments
          }
        }
        else
        {
          PropertyCodeItem property = cm as PropertyCodeItem;
          if (property != null)
          {
            string text = property.GetText();
            string label = property.GetLabel();
            // An empty label leaves both strings untouched in this branch.
            if (label.Length > 0)
            {
              int idx = text.IndexOf(label);
              if (idx > -1)
              {
                Name = text.Substring(0, idx);
                ParamInfo = text.Substring(idx);
              }
              else
              {
                ParamInfo = label;  //the arguments
              }
            }
          }
        }
      }
      else
      {
        PropertyAccessorSyntax accessor = cm as PropertyAccessorSyntax;
        if (accessor != null)
        {
          Name = accessor.GetName();
        }
      }
    }
    // This is the fallback for implicit elements, unmatched labels, accessors with no name and
    // element kinds not handled above.
    if (Name.Length == 0)
    {
      Name = cm.GetText();
    }
    // The prefix is added last, so it never takes part in the label search; for example, s "A."
    // and Name "Foo" give "A.Foo".
    Name = s + Name;
  }

  /// <summary>
  /// Region entries have no code element and an empty ParamInfo.
  /// </summary>
  public CodeMapEntry(TrackedSpanNode cm)
  {
    CodeElement = null;
    Region = cm;
    Name = cm.GetName();
    ParamInfo = string.Empty;
  }

  public string Name
  {
    get
    {
      return _Name;
    }
    set
    {
      _Name = value;
      RaisePropertyChanged("Name");
    }
  }

  public string ParamInfo
  {
    get
    {
      return _ParamInfo;
    }
    set
    {
      _ParamInfo = value;
      RaisePropertyChanged("ParamInfo");
    }
  }

  public EobDetailPanel EobDetailUI
  {
    get
    {
      return _EobDetailUI;
    }
    set
    {
      _EobDetailUI = value;
    }
  }

  public CodeModelElement CodeElement
  {
    get
    {
      return _CodeElement;
    }
    private set
    {
      _CodeElement = value;
    }
  }
  public TrackedSpanNode Region
  {
    get
    {
      return _Region;
    }
    private set
    {
      _Region = value;
    }
  }
}
