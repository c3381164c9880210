/// <summary>
/// Holds the settings of one find or replace run as private fields, each read by a parameterless
/// method and written by a same-named overload that takes the new value. Nothing checks or links
/// the values; for example, the regex flag does not change how the query is stored. A new instance
/// takes its context flag from the saved default setting and turns preview on; every other field
/// starts at its type default, meaning null references and false flags.
/// </summary>
internal sealed class FindOptionsState
{
  private CodeElementState _Scope;
  private FindFilter _Filter;
  private string _Query;
  private string _ReplaceText;
  private bool _MatchCase;
  private bool _UseRegex;
  private bool _IncludeComments;
  private bool _IncludeStrings;
  private bool _ShowDeclarations;
  private bool _SearchAllFiles;
  private bool _ShowContext;
  private bool _ShowPreview;

  public FindOptionsState()
  {
    // The saved setting is read only once, so later changes to it do not reach an instance that
    // already exists.
    ShowContext2(SyvoRix.CodeSMART.Features.ProFind.Settings.Default.PF_ShowContext);
    ShowPreview2(true);
  }

  internal CodeElementState Scope2()
  {
    return _Scope;
  }

  internal void Scope2(CodeElementState e)
  {
    _Scope = e;
  }

  internal FindFilter Filter2()
  {
    return _Filter;
  }

  internal void Filter2(FindFilter e)
  {
    _Filter = e;
  }

  internal string Query2()
  {
    return _Query;
  }

  internal void Query2(string e)
  {
    _Query = e;
  }

  internal string ReplaceText2()
  {
    return _ReplaceText;
  }

  internal void ReplaceText2(string e)
  {
    _ReplaceText = e;
  }

  internal bool MatchCase2()
  {
    return _MatchCase;
  }

  internal void MatchCase2(bool e)
  {
    _MatchCase = e;
  }

  internal bool UseRegex2()
  {
    return _UseRegex;
  }

  internal void UseRegex2(bool e)
  {
    _UseRegex = e;
  }

  internal bool IncludeComments2()
  {
    return _IncludeComments;
  }

  internal void IncludeComments2(bool e)
  {
    _IncludeComments = e;
  }

  internal bool IncludeStrings2()
  {
    return _IncludeStrings;
  }

  internal void IncludeStrings2(bool e)
  {
    _IncludeStrings = e;
  }

  internal bool ShowDeclarations2()
  {
    return _ShowDeclarations;
  }

  internal void ShowDeclarations2(bool e)
  {
    _ShowDeclarations = e;
  }

  internal bool SearchAllFiles2()
  {
    return _SearchAllFiles;
  }

  internal void SearchAllFiles2(bool e)
  {
    _SearchAllFiles = e;
  }

  internal bool ShowContext2()
  {
    return _ShowContext;
  }

  internal void ShowContext2(bool e)
  {
    _ShowContext = e;
  }

  internal bool ShowPreview2()
  {
    return _ShowPreview;
  }

  internal void ShowPreview2(bool e)
  {
    _ShowPreview = e;
  }
}
