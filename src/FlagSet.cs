/// <summary>
/// Holds six independent boolean flags and one integer in private fields, each read and written
/// only through its own Get/Set pair, with no checks or side effects. Being a struct, every copy
/// keeps its own values, so setting a flag on a copy leaves the original unchanged.
/// </summary>
internal struct FlagSet
{
  #region Fields

  private bool trackActiveItem_;
  private bool action_;
  private bool api_;
  private bool apiSuperTips_;
  private bool saveCriticalStats_;
  private bool hoverHigh_;
  /// <summary>
  /// Read by GetLevel and written by SetLevel; any int is accepted, negatives included.
  /// </summary>
  private int opacityNotRelevant_;

  #endregion
  #region Public methods

  public bool GetFlag1()
  {
    return trackActiveItem_;
  }

  public void SetFlag1(bool value)
  {
    trackActiveItem_ = value;
  }

  public bool GetFlag2()
  {
    return action_;
  }

  public void SetFlag2(bool value)
  {
    action_ = value;
  }

  public bool GetFlag3()
  {
    return api_;
  }

  public void SetFlag3(bool value)
  {
    api_ = value;
  }

  public bool GetFlag4()
  {
    return apiSuperTips_;
  }

  public void SetFlag4(bool value)
  {
    apiSuperTips_ = value;
  }

  public bool GetFlag5()
  {
    return saveCriticalStats_;
  }

  public void SetFlag5(bool value)
  {
    saveCriticalStats_ = value;
  }

  public bool GetFlag6()
  {
    return hoverHigh_;
  }

  public void SetFlag6(bool value)
  {
    hoverHigh_ = value;
  }

  public int GetLevel()
  {
    return opacityNotRelevant_;
  }

  public void SetLevel(int value)
  {
    opacityNotRelevant_ = value;
  }

  #endregion
}
