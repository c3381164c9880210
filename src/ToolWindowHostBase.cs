using System;
using System.Configuration;
using SyvoRix.CodeSMART.Helpers;
using SyvoRix.CodeSMART.Helpers.UI;
using Microsoft.VisualStudio.Shell;

/// <summary>
/// Base class hosting a tool window with its data and selection
/// </summary>
internal class ToolWindowHostBase<TItem, TResult, TToolWindow, TPane, THelper, TPrimary, TSecondary> : ToolMenuHost
  where TItem : FilterItem<TItem, TResult>
  where TResult : SearchResultBase
  where TToolWindow : ToolWindowBase
  where TPane : ToolWindowPane
  where THelper : new()
  where TSecondary : new()
{
  #region Fields

  private TPrimary primaryData;
  private TSecondary secondaryData;
  private TItem selectedItem;

  /// <summary>
  /// The hosted tool window.
  /// </summary>
  protected TToolWindow toolWindow;

  private TPane toolWindowPane;
  private THelper helper;

  #endregion Fields

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the ToolWindowHostBase class.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="settings">The settings.</param>
  /// <param name="extra">The optional extra value.</param>
  public ToolWindowHostBase(string name, ApplicationSettingsBase settings, string extra = null)
    : base(name, settings, extra)
  {
  }

  #endregion Constructors

  #region Methods

  internal TPrimary GetPrimaryData()
  {
    return this.primaryData;
  }

  internal void SetPrimaryData(TPrimary value)
  {
    this.primaryData = value;
  }

  internal TSecondary GetSecondaryData()
  {
    // Created lazily on first use; every later call returns the same instance.
    if (this.secondaryData == null)
    {
      this.secondaryData = new TSecondary();
    }
    return this.secondaryData;
  }

  internal TItem GetSelectedItem()
  {
    return this.selectedItem;
  }

  internal void SetSelectedItem(TItem value)
  {
    this.selectedItem = value;
  }

  internal TToolWindow GetToolWindow()
  {
    return this.toolWindow;
  }

  internal TPane GetToolWindowPane()
  {
    // The pane is looked up once; if the lookup fails the error is logged, null is returned and
    // the next call tries again.
    if (this.toolWindowPane == null)
    {
      try
      {
        this.toolWindowPane = PackageServices.GetPackage().FindToolWindow<TPane>();
      }
      catch (Exception ex)
      {
        DebugLog.LogException(ex);
      }
    }
    return this.toolWindowPane;
  }

  internal THelper GetHelper()
  {
    // Created lazily on first use, then reused.
    if (this.helper == null)
    {
      this.helper = new THelper();
    }
    return this.helper;
  }

  /// <summary>
  /// Selects the given item and deselects the previous one.
  /// </summary>
  /// <param name="item">The item to select.</param>
  internal void SelectItem(TItem item)
  {
    // The previous item is deselected first, then the new one selected; each gets a fresh
    // timestamp so its highlight is redrawn.
    if (this.GetSelectedItem() != null)
    {
      this.GetSelectedItem().IsSelected = false;
      this.GetSelectedItem().GetTag().CallHighlightNow = HiResDateTime.UtcNow.Ticks;
    }
    // A null item only clears the current selection.
    if (item != null)
    {
      item.IsSelected = true;
      item.GetTag().CallHighlightNow = HiResDateTime.UtcNow.Ticks;
    }
    this.SetSelectedItem(item);
  }

  #endregion Methods
}
